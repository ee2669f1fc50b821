/*
 * Builds the data set for a tenant agreement report from one tenancy history record. The id given
 * through the write-only ReportParameter setter is stored and used by ProcessReport to load the
 * tenancy row; that row then supplies the property and tenant keys for the next lookups. The
 * landlord data comes from the session's current portfolio instead. ProcessReport adds two derived
 * columns to the tenancy row, a day count and a rent period phrase. It folds the portfolio,
 * property, tenant, flattened address, rent term and a template row holding two fixed HTML texts
 * into one table, left to right with Merge2Tables. That table is returned as the only table of a
 * new DataSet. Every lookup uses only the first row of its table, so the setter has to be called
 * before ProcessReport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using AlteRix.ALVORIAUtils.ALVORIAUtilsDB;



namespace ZalmeRel.PTMReports.ReportClasses
{
    /// <summary>
    /// Report built on PTMReportBase through its two overrides: the parameter setter receives the
    /// id, and ProcessReport uses it to build and return the data. The only state between the two
    /// calls is m_TenancyID, so an instance holds one tenancy at a time, and setting the parameter
    /// again replaces the earlier id.
    /// </summary>
    public class PTMReportTenantAgreementEn: PTMReportBase
    {
        /// <summary>
        /// Name of the column that ProcessReport adds to the tenancy history table to carry the
        /// inclusive length of the tenancy in days. It is added to that table's schema before any
        /// merge, so the merged report table gets it like any loaded column.
        /// </summary>
        private const string COL_TENANCY_DAYS = "TenancyDays";

        /// <summary>
        /// Tenancy history key kept between the parameter setter and ProcessReport. It starts as an
        /// empty string, so if ProcessReport runs before the setter, both the TenantHistory lookup
        /// and the associated persons lookup receive an empty id.
        /// </summary>
        private string m_TenancyID = "";

       #region overrides

        /// <summary>
        /// Write-only override: the report takes its input here and has no getter, so the stored id
        /// can only be read inside the class.
        /// </summary>
        public override object ReportParameter
        {
            // Takes any object and keeps only its string form; a numeric id and its string give
            // the same stored key, for example 42 and "42" both become "42".
            set
            {
                // ToString is called on the value directly, so passing null throws a
                // NullReferenceException here, and m_TenancyID keeps its earlier value.
                m_TenancyID= value.ToString();
            }
        }
        
        
        /// <summary>
        /// Loads and joins all tables for the agreement, in this order. First the tenancy history
        /// row, which gets the day count column. Then the template row, which is given both HTML
        /// texts. Then the portfolio, property, address and tenant, with the tenant name joined to
        /// associated persons. Then the rent term and its phrase. Finally the tables are merged.
        /// The property and tenant lookups read keys from the tenancy row, and the address lookup
        /// reads a key from the property row, so these loads depend on that order. Any lookup that
        /// returns no rows makes the next Rows[0] access throw, and the method then ends without a
        /// result.
        /// </summary>
        public override DataSet ProcessReport()
        {
            // A single data access object serves every table load in this method; it is created
            // per call and not kept in a field, so each ProcessReport call starts from a new one.
            PTMDBAccess objPTMDBAccess = new PTMDBAccess();


            // Read Tenant History Table
            DataTable objThist = objPTMDBAccess.TableDataLoad("TenantHistory", new PTMDBParameterSimple("TenantHistoryId", m_TenancyID), false);
                                
            // Add Tenancy Duration
            objThist.Columns.Add(COL_TENANCY_DAYS, typeof(string));
           
            // Calculate Duration
            DateTime startDt = (DateTime)objThist.Rows[0]["StartDate"];
            // StartDate and EndDate are cast straight to DateTime, so a database null in either
            // column (DBNull) throws an InvalidCastException. Only the first tenancy history row
            // is read, even if the lookup returned more than one.
            DateTime endDt = (DateTime)objThist.Rows[0]["EndDate"];
            // Subtract gives the signed time between the two values, including any time-of-day
            // part, so an EndDate earlier than StartDate gives a negative span.
            TimeSpan ts = endDt.Subtract(startDt);
            // TimeSpan.Days keeps whole days only, and the +1 counts both the start day and the
            // end day. For example, a start on day 1 and an end on day 30 of a month gives a span
            // of 29 days, and 30 is stored. If the end time of day is two hours before the start
            // time, the span is 28 days and 22 hours, Days is 28, and 29 is stored. An end date
            // five days before the start stores -4.
            objThist.Rows[0][COL_TENANCY_DAYS] = ts.Days + 1;
            // Read Templates for Agreement
            DataTable objTemplate = objPTMDBAccess.TableDataLoadEmpty("ReportTemplate");

            // Makes sure the template table has a row whatever its load returned, because the two
            // assignments below write to Rows[0] without any further check.
            if (objTemplate.Rows.Count == 0)
            {
                // NewRow builds a row with this table's columns but does not attach it; Add
                // attaches it, so it becomes Rows[0] and is carried into the final merge.
                objTemplate.Rows.Add(objTemplate.NewRow());
            }

            // Writes the first fixed HTML document, with its own style block and page sections,
            // holding the numbered terms and conditions (clauses 1 to 16 with sub-clauses). It
            // goes into the repTTerms01 column of the template row and replaces anything that row
            // loaded there. Wording changes are made in this literal: entities such as &nbsp;,
            // &amp; and &quot; must stay escaped, and each segment ends with \r\n inside the
            // quotes. Clause 13 refers to clause 2.26 by number, and 2.20 refers to clauses 5 and
            // 6, so renumbering must keep those references consistent. The column must exist in
            // the ReportTemplate schema, or the DataRow indexer throws an ArgumentException.
            objTemplate.Rows[0]["repTTerms01"] =     
            "<html>\r\n<head>\r\n<style>\r\n<!--\r\n /* Font Definitions */\r\n @font-face\r\n\t" +
            "{font-family:Tahoma;\r\n\tpanose-1:2 11 6 4 3 5 4 4 2 4;}\r\n /* Style Definitions */\r\n p.MsoNormal," +
            " li.MsoNormal, div.MsoNormal\r\n\t{margin:0mm;\r\n\tmargin-bottom:.0001pt;\r\n\tfont-size:8.0pt;" +
            "\r\n\tfont-family:arial;}\r\np.MsoHeader, li.MsoHeader, div.MsoHeader\r\n\t{margin:0mm;\r\n\tmargin-bottom:.0001pt;" +
            "\r\n\tfont-size:8.0pt;\r\n\tfont-family:arial;}\r\np.MsoFooter, li.MsoFooter, div.MsoFooter\r\n\t{margin:0mm;" +
            "\r\n\tmargin-bottom:.0001pt;\r\n\tfont-size:8.0pt;\r\n\tfont-family:arial;}\r\na:link, span.MsoHyperlink\r\n\t" +
            "{color:blue;\r\n\ttext-decoration:underline;}\r\na:visited, span.MsoHyperlinkFollowed\r\n\t{color:purple;" +
            "\r\n\ttext-decoration:underline;}\r\np.MsoPlainText, li.MsoPlainText, div.MsoPlainText\r\n\t" +
            "{margin:0mm;\r\n\tmargin-bottom:.0001pt;\r\n\tfont-size:8.0pt;\r\n\tfont-family:Arial;}\r\np.MsoAcetate, li.MsoAcetate, div.MsoAcetate\r\n\t" +
            "{margin:0mm;\r\n\tmargin-bottom:.0001pt;\r\n\tfont-size:8.0pt;\r\n\tfont-family:Tahoma;}\r\nins\r\n\t" +
            "{text-decoration:none;}\r\nspan.msoIns\r\n\t{text-decoration:underline;}\r\nspan.msoDel\r\n\t" +
            "{text-decoration:line-through;\r\n\tcolor:red;}\r\n /* Page Definitions */\r\n @page Section1\r\n\t" +
            "{size:612.0pt 792.0pt;\r\n\tmargin:43.2pt 64.8pt 43.2pt 64.8pt;}\r\ndiv.Section1\r\n\t{page:Section1;}" +
            "\r\n@page Section2\r\n\t{size:612.0pt 792.0pt;\r\n\tmargin:43.2pt 64.8pt 43.2pt 64.8pt;}\r\ndiv.Section2\r\n" +
            "\t{page:Section2;}\r\n@page Section3\r\n\t{size:612.0pt 792.0pt;\r\n\tmargin:39.7pt 20.0mm 39.7pt 20.0mm;}\r\n" +
            "div.Section3\r\n\t{page:Section3;}\r\n@page Section4\r\n\t{size:612.0pt 792.0pt;\r\n\t" +
            "margin:43.2pt 64.8pt 43.2pt 64.8pt;}\r\ndiv.Section4\r\n\t{page:Section4;}\r\n@page Section5\r\n\t" +
            "{size:612.0pt 792.0pt;\r\n\tmargin:43.2pt 64.8pt 43.2pt 64.8pt;}\r\ndiv.Section5\r\n\t{page:Section5;}" +
            "\r\n@page Section6\r\n\t{size:612.0pt 792.0pt;\r\n\tmargin:43.2pt 64.8pt 43.2pt 64.8pt;}\r\ndiv.Section6\r\n\t" +
            "{page:Section6;}\r\n@page Section7\r\n\t{size:612.0pt 792.0pt;\r\n\t" +
            "margin:43.2pt 37.9pt 43.2pt 64.8pt;}\r\ndiv.Section7\r\n\t{page:Section7;}\r\n@page Section8\r\n\t" +
            "{size:612.0pt 792.0pt;\r\n\tmargin:43.2pt 64.8pt 43.2pt 64.8pt;}\r\ndiv.Section8\r\n\t{page:Section8;}\r\n" +
            " /* List Definitions */\r\n ol\r\n\t{margin-bottom:0mm;}\r\nul\r\n\t{margin-bottom:0mm;}\r\n" +
            ".style1 {font-family: Tahoma}\r\n-->\r\n</style></head><body lang=EN-US link=blue vlink=purple><div class=Section1>\r\n" +
            "<p class=MsoPlainText align=center style='text-align:center'><b><span style='font-size:9.0pt;font-family:arial'>" +
            "Terms and Conditions</span></b></p></div>" +
            "<b><span style='font-size:9.0pt;font-family:arial'>" +
            "<br clear=allstyle='page-break-before:auto'></span></b>" +
            "<div class=Section3 >\r\n" +
            "<p class=MsoPlainText style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>1." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>This Agreement is intended to create an Assured Shorthold Tenancy as defined in the Housing Act" +
            "1988 (as amended) and the provisions for the recovery of possession by theLandlord in that Act shall apply.</font></p>\r\n" +
            "<p class=MsoPlainText style='text-align:left'><font face='Tahoma' size='1'>&nbsp;&nbsp;&nbsp;&nbsp;</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>2." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span>The Tenant will: </b></font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.1." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Pay the rent at the times and in the manner set out above </font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.2." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Pay interest at the rate of 3% per annum above the National Westminster Bank PLC's base rate on any " +
            "rentor other money lawfully due from the Tenant which remains unpaid for more than14 days, interest to be paid " +
            "from the date the payment fell due until payment</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.3." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Pay promptly to the authorities to whom they are due all council tax, and all outgoings (including " +
            "water charges, gas, electricity, telephone and other similar charges) including any similar outgoings or charges imposed " +
            "after the date of this Agreement which relate to the Tenants use and occupation of the Property, and pay the costs " +
            "of any re-connection fee for services if they are disconnected due to the Tenant's failure to comply with this clause. " +
            "Where necessary the sums demanded by the service provider will be apportioned according to the duration of the " +
            "tenancy.The sums covered by this clause include standing charges or other similar charges and VAT as well as " +
            "charges for actual consumption.</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.4." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Not change the supplier or provider of any of the services to the property without the written " +
            "consent of the Landlord (which will not be withheld or delayed unreasonably)</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.5." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Not make any alteration or addition to or do any " +
            "redecoration or painting of the Property without the Landlord's prior written " +
            "consent (consent not to be withheld or delayed unreasonably)</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.6." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Keep the contents of the Property (whether itemised on the inventory or not) and the interior of the " +
            "Property in a good and clean state and condition and not damage" +
            " or injure the Property or its contents (fair wear and tear excepted). For the avoidance of doubt " +
            "it is specifically agreed that the Tenant will be responsible for all and any damage (excluding fair " +
            "wear and tear) caused by any persons permitted by the tenant to sleep in, reside at or visit the " +
            "property</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.7." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Take reasonable care to keep any common entrances, halls, stairways, lifts, passage ways and " +
            "any other common parts clean and fit for use by the Tenant and other occupiers and visitors to the Property. </font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.8." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Make good any damage to the Property or the common parts or to the Landlord's fixtures, " +
            "fittings or furnishings caused by the Tenant or any visitor of the Tenant to the Property,fair wear and tear excepted, " +
            "and to pay any costs incurred by the Landlord in carrying out such works in default.</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.9." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Advise the Landlord promptly of any disrepair or defect or act of vandalism in respect of the Property " +
            "or the fixtures, fittings or furnishings and any failure of mechanical or electrical appliances. " +
            "The Landlord shall repair any damage to the Property or repair or replace any defective fixtures, " +
            "fittings, furnishings or appliances within a reasonable period of time after being notified by the Tenant, " +
            "unless the matter is not something for which the Landlord is liable. </font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.10." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Advise the Landlord promptly of any notice or order made affecting the Property </font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.11." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Not to cause blockage or obstruction to the drains and pipes gutters and channels in or " +
            "about the property, and to take all reasonable steps to prevent any part of the water draining and heating " +
            "systems becoming frozen during the winter months. The Tenant to pay (so far as is reasonable) for " +
            "all losses suffered by the Landlord and any neighbours as a result of the Tenants' failure to comply with this " +
            "covenant</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.12." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Not use any form of heating other than the heating system provided without the Landlord's prior " +
            "written consent (not to be unreasonably delayed or withheld),and in particular not use any oil or calor gas fires. </font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.13." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Keep the garden (if any) neat and tidy and maintained to the same standard as it was at the start of the tenancy</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.14." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Be responsible for arranging and paying the premiums for any insurance cover in respect of the Tenants own " +
            "personal possessions</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.15." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Not leave the Property vacant for more than 30 consecutive days without notifying the Landlord, " +
            "either in advance or, in the case of emergency, as soon as possible, and securing the Property " +
            "properly when leaving it unattended</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.16." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Not do anything on or at the Property which (a) may be or become a nuisance or annoyance to " +
            "any other occupiers of the Property or owners or occupiers of adjoining or nearby premises and/or (b) is illegal "+
            "or immoral and/or (c) may in any way affect the validity of the insurance of the Property and its contents or " +
            "cause an increase in the premium payable by the Landlord. The Tenant to pay" +
            "(so far as is reasonable) for all losses suffered by the Landlord as a result of the Tenants' failure to comply " +
            "with this covenant. </font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.17." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Not allow or keep any pet or any kind of animal at the Property without the Landlords prior consent (which " +
            "will not be withheld or delayed unreasonably)</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.18." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Not smoke inside the Property or permit others to smoke</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.19." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Use the Property as a private residence only. This means the Tenant must not carryout any profession, " +
            "trade or business at the Property and must not allow anyone else to do so</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.20." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Not assign, sublet, charge or part with or share possession or occupation of the Property " +
            "(but see clauses 5 and 6 below)</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.21." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Pay the Landlord's reasonable costs and expenses reasonably incurred as a result of any breaches " +
            "by the Tenant of his obligations under this Agreement</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.22." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Allow the Landlord or anyone with the Landlord's written permission to enter the Property at reasonable " +
            "times of the day to inspect its condition and state of repair, carry out any necessary repairs and gas inspections, " +
            "or during the last month of the term, show the Property to prospective new tenants or purchasers,provided the " +
            "Landlord has given 48 hours written notice beforehand (except in emergency) </font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.23." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>During the last month of the fixed term (and not later than seven days before the end of the fixed " +
            "term), tell the Landlord whether he intends to stay in the Property or whether he intends to leave at the " +
            "end of the fixed term</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.24." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Before vacating the property, if appropriate, inform all utility companies and arrange for final " +
            "meter readings. If the Property has had unpaid debts or court judgements due from the Tenant registered " +
            "against it the Tenant shall do what is necessary to ensure that these no are longer registered against the " +
            "Property.The Tenant shall be responsible for the Landlords reasonable costs incurred a sa result of the " +
            "Tenants failure to comply with this clause. </font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.25." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Yield up the Property and its contents at the end of the Term " +
            "in the same clean state and condition it/they was/were in at the beginning of the Term, with " +
            "the landlords furniture and effects and all items on the inventory (if any) in the same " +
            "rooms that they were at the start of tenancy. However the Tenant willnot be " +
            "responsible for fair wear and tear caused during normal use of the Property and its contents " +
            "or for any damage covered by and recoverable underthe insurance policy effected by the " +
            "Landlord</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>2.26." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Provide the Landlord with a forwarding address when the tenancy comes to an end andremove all rubbish " +
            "and all personal items (including the Tenants own furniture and equipment) from the Property before " +
            "leaving</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>3." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span>The Landlord will:</b></font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>3.1." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Allow the Tenant peaceably to hold and enjoy the Property during the term without unreasonableinterruption " +
            "from the Landlord or any person rightfully claiming under or intrust for the Landlord, subject to the " +
            "Landlord's right to take any lawfulsteps to enforce his rights against the Tenant if the Tenant breaks any of theterms " +
            "of this Agreement</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>3.2." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Insure the Property and the items listed on the Inventory (if any) and use all reasonable efforts toarrange " +
            "for any damage caused by an insured risk to be remedied as soon as possible. The Landlord to provide a copy of " +
            "the insurance policy to the Tenant.</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>3.3." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Arrange for the Tenants Deposit (if any) to be protected by an authorised Tenancy Deposit Scheme " +
            "inaccordance with the provisions of the Housing Act 2004 within 14 days ofreceipt, and comply with the rules of the Tenancy Deposit " +
            "Scheme at all times.</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>3.4." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Keep in repair the structure and exterior of the Property (including drains gutters and externalpipes) " +
            "and keep in repair and proper working order the installations at the Property for the supply of water, gas and " +
            "electricity and for sanitation(including basins, sinks, baths and sanitary conveniences) and for spaceheating " +
            "and heating water, save that the Landlord will not be required to carryout works for which the Tenant is " +
            "responsible by virtue of his duty to use the Property in a tenant-like manner or reinstate the Property in the case of damageor destruction " +
            "if the insurers refuse to pay out the insurance money due toanything the Tenant has done or failed to do or to rebuild or reinstate the Property " +
            "in the case of destruction or damage of the Property by a risk notcovered by the policy of insurance effected by the Landlord</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>3.5." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>If the property is aflat or maisonette within a larger building then the Landlord will be undersimilar obligations for the rest " +
            "of the building but only insofar as anydisrepair will affect the Tenants enjoyment of the Property and insofar as theLandlord is " +
            "legally entitled to enter the relevant part of the larger buildingand carry out the required works or repairs</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>4." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span>The Deposit </b></font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>4.1." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Will be held inaccordance with the Tenancy Deposit Scheme Rules as issued by the relevantTenancy Deposit " +
            "Scheme used. </font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>4.2." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>No interest will bepayable to the Tenant by the Landlord in respect of the Deposit.</font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:39.6pt;text-align:left;text-indent:-21.6pt'><font face='Tahoma' size='1'><b>4.3." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>Subject to any relevant provisions of the Tenancy Deposit Scheme Rules, the Landlord shall be entitledto " +
            "claim from the Deposit the reasonable cost of any repairs or damage to the Property or its contents caused by the " +
            "Tenant (including any damage caused by the Tenants family and visitors) and for any other financial losses " +
            "suffered by the Landlord as a result of the Tenants breach of these terms andconditions, provided the sum " +
            "claimed by the Landlord is reasonably incurred andis reasonable in amount. The Landlord is not entitled to claim in " +
            "respect of any damage to the Property or its contents which is due to fair wear and teari.e. which is as a " +
            "result of the Tenant and his family (if any) living in the property and using it in a reasonable and lawful " +
            "manner</font></p>\r\n" +
            "<p class=MsoPlainText style='text-align:left;text-indent:18.0pt'><font face='Tahoma' size='1'><b>Ending this Agreement</b></font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>5." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>The Tenant cannot normally end this agreement before the end of the " +
            "fixed term. However after the first threemonths of the fixed term, if the Tenant can find a suitable alternative " +
            "tenant,and provided this alternative tenant is acceptable to the Landlord (the Landlord's approval not to be " +
            "unreasonably delayed or withheld) the Tenant maygive notice to end the tenancy on a date at least one month from the date thatsuch approval is given " +
            "by the Landlord. On the expiry of such notice, providedthat the Tenant pays to the Landlord the reasonable expenses " +
            "reasonablyincurred by the Landlord in granting the necessary approval and in granting anynew tenancy to the alternative " +
            "tenant, the tenancy shall end. </font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>6." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>If the Tenant stays on after the end of the fixed term, his tenancy will continue but will run from month tomonth " +
            "(a &quot;periodic tenancy&quot;). This periodic tenancy can be ended by the Tenant giving at least one months written " +
            "notice to the Landlord, thenotice to expire at the end of a rental period.</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>7." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>If the Tenant does not pay therent (or any part) within twenty-one " +
            "days of the due date (whether it hasbeen formally demanded or not) or if the Tenant fails to comply with the " +
            "Tenant's obligations under this Agreement, or if any of the circumstances mentioned in Grounds 2, 8 or 10 to 15 or 17 of Part II of " +
            "Schedule 2, and inSchedule 2A, to the Housing Act 1988 arise then the Landlord may, subject toany statutory provisions, " +
            "recover possession of the Property and the tenancywill come to an end. The Landlord retains all his other rights in " +
            "respect of the Tenant's obligations under this Agreement. <b>Note -</b> if anyone lives atthe Property or if the tenancy is an " +
            "assured tenancy under the Housing Act 1988the Landlord cannot recover possession of the Property without a court order.This " +
            "clause does not affect the Tenant's rights under the Protection from EvictionAct 1977. </font></p>\r\n" +
            "<p class=MsoNormal style='text-align:left;text-indent:18.0pt'><font face='Tahoma' size='1'><b>Other terms</b></font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>8." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>The Landlord hereby notifies the Tenant under Section 48 of the Landlord &amp; Tenant Act 1987 that " +
            "anynotices (including notices in proceedings) should be served upon the Landlordat the address stated with the name " +
            "of the Landlord above </font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>9." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>The condition of the Propertyand its contents, whether scheduled or not " +
            "on the inventory, shall be deemed tobe correct and in good serviceable order unless the Landlord is notified to thecontrary " +
            "within three days of occupation or as soon as practicable. Oralnotification must be confirmed in writing by the Tenant within seven days.</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>10." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>The Tenant shall not been titled to withhold " +
            "payment of any rent or any other money due to the Landlord on the " +
            "ground that a deposit has been paid</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>11." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Any notices or other document,including any court claim forms in legal proceedings, shall be deemed " +
            "properly served on the Tenant during the tenancy by being left at the Premises or by being sent to the " +
            "Tenant at the Property by first class post or recordeddelivery. Notices shall be deemed served the day after " +
            "being left at the property or after posting. </font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>12." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Any person other than the Tenant who pays all or part of the rent to the Landlord shall be deemed to havepaid " +
            "this as agent for and on behalf of the Tenant which the Landlord shall been titled to assume without enquiry.</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>13." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>Any personal items left behindat the end of the tenancy after the Tenant has vacated (which the Tenant " +
            "has not removed in accordance with clause 2.26 of this Agreement) shall be considered abandoned if they have not " +
            "been removed within fourteen days of writtennotice to the Tenant from the Landlord (the notice to be delivered by hand or sentby " +
            "recorded delivery). After this period the Landlord may remove or dispose of the items as he thinks fit. " +
            "The Tenant shall be liable for the reasonable removal,storage and disposal costs which may be deducted from " +
            "the proceeds of sale (ifany), and the Tenant shall remain liable for any balance. Any net proceeds ofsale will remain the property of the Tenant.</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>14." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp;</span></b>The Landlord shall be entitled to have and retain keys for all the doors to the Property but shall not been titled to use these " +
            "to enter the Property without the consent of the Tenant(save in an emergency). If the Tenant fails to return the keys " +
            "at the end of the tenancy, he will be responsible for the reasonable cost of having new locksfitted and keys cut. </font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>15." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>If the Property is damaged or destroyed by any of the risks insured against by the Landlord, the " +
            "Tenant shall only be liable for a proportionate part of the rent, to be calculated on the basis of the " +
            "Tenant's use and enjoyment of the Property forthe period of time involved, unless the insurance was prejudiced by some act oromission of the " +
            "Tenant. </font></p>\r\n" +
            "<p class=MsoPlainText style='margin-left:18.0pt;text-align:left;text-indent:-18.0pt'><font face='Tahoma' size='1'><b>16." +
            "<span style='font:7.0pt arial'>&nbsp;&nbsp;&nbsp;&nbsp; </span></b>The 'Landlord' means the persons from time to time entitled to receive the Rent, the 'Tenant' " +
            "includesany persons deriving title under the Tenant, the 'Property' includes any partor parts of the Property and all of " +
            "the Landlord's fixtures and fittings at or upon the Property, the 'Term' means the period stated in the particularsoverleaf or " +
            "any shorter or longer period as appropriate, and an obligation onthe part of a party shall include an obligation not to allow or " +
            "permit thebreach of that obligation</font></p></div></body></html>\r\n";

            // Writes a second fixed HTML document, a numbered list of notes aimed at landlords
            // (items 1 to 22), into the repTTerms02 column of the same template row. It has its
            // own style block, separate from the one above, so style edits to one block have no
            // effect on the other. Note 11 refers to clause 3.2 and note 13 to section 3 of the
            // first block, so these must follow any renumbering there. Like repTTerms01, this
            // column must already exist in the template schema.
            objTemplate.Rows[0]["repTTerms02"] = 
            "<html><head><style>\r\n<!--\r\n /* Font Definitions */\r\n @font-face\r\n\t{font-family:arial;\r\n\t" +
            "/*panose-1:2 11 6 4 3 5 4 4 2 4;*/}\r\n /* Style Definitions */\r\n p.MsoNormal, li.MsoNormal, div.MsoNormal\r\n\t" +
            "{margin:0mm;\r\n\tfont-size:10.0pt;\r\n\tfont-family:arial;}\r\np.MsoHeader, li.MsoHeader, div.MsoHeader\r\n\t" +
            "{margin:0mm;\r\n\t\r\n\tfont-size:10.0pt;\r\n\tfont-family:arial;}\r\np.MsoFooter, li.MsoFooter, div.MsoFooter\r\n\t" +
            "{margin:0mm;\r\n\tfont-size:10.0pt;\r\n\tfont-family:arial;}\r\na:link, span.MsoHyperlink\r\n\t{color:blue;\r\n\t" +
            "text-decoration:underline;}\r\na:visited, span.MsoHyperlinkFollowed\r\n\t{color:purple;\r\n\t" +
            "text-decoration:underline;}\r\np.MsoPlainText, li.MsoPlainText, div.MsoPlainText\r\n\t" +
            "{margin:0mm;\r\n\tfont-size:10.0pt;\r\n\tfont-family:Arial;}\r\np.MsoAcetate, li.MsoAcetate, div.MsoAcetate\r\n\t" +
            "{margin:0mm;\r\n\tfont-size:8.0pt;\r\n\tfont-family:arial;}\r\nins\r\n\t{text-decoration:none;}\r\nspan.msoIns\r\n\t" +
            "{text-decoration:underline;}\r\nspan.msoDel\r\n\t{text-decoration:line-through;\r\n\tcolor:red;}\r\n /* Page Definitions " +
            "*/\r\n @page Section1\r\n\t{size:612.0pt 792.0pt;\r\n\tmargin:43.2pt 64.8pt 43.2pt 64.8pt;}\r\ndiv.Section1\r\n\t" +
            "{page:Section1;}\r\n@page Section2\r\n\t{size:612.0pt 792.0pt;\r\n\tmargin:43.2pt 64.8pt 43.2pt 64.8pt;}\r\ndiv.Section2\r\n\t" +
            "{page:Section2;}\r\n@page Section3\r\n\t{size:612.0pt 792.0pt;\r\n\tmargin:39.7pt 20.0mm 39.7pt 20.0mm;}\r\ndiv.Section3\r\n\t" +
            "{page:Section3;}\r\n@page Section4\r\n\t{size:612.0pt 792.0pt;\r\n\tmargin:43.2pt 64.8pt 43.2pt 64.8pt;}\r\ndiv.Section4\r\n\t" +
            "{page:Section4;}\r\n@page Section5\r\n\t{size:612.0pt 792.0pt;\r\n\tmargin:43.2pt 64.8pt 43.2pt 64.8pt;}\r\ndiv.Section5\r\n\t" +
            "{page:Section5;}\r\n@page Section6\r\n\t{size:612.0pt 792.0pt;\r\n\tmargin:43.2pt 64.8pt 43.2pt 64.8pt;}\r\ndiv.Section6\r\n\t" +
            "{page:Section6;}\r\n@page Section7\r\n\t{/*size:612.0pt 792.0pt;*/\r\n\t/*margin:23.2pt 17.9pt 23.2pt 44.8pt;*/}\r\n" +
            "div.Section7\r\n\t{page:Section7;}\r\n@page Section8\r\n\t{/*size:612.0pt 792.0pt;*/\r\n\t/*margin:43.2pt 64.8pt 43.2pt 64.8pt;*/}\r\n" +
            "div.Section8\r\n\t{page:Section8;}\r\n /* List Definitions */\r\n ol\r\n\t{margin-bottom:0mm;}\r\nul\r\n\t" +
            "{margin-bottom:0mm;}\r\n-->\r\n</style>\r\n</head><body><div class=Section5>\r\n<p class=MsoPlainText align=center " +
            "style='text-align:center'><font face='Tahoma' size='1'><b>Notes for Landlords Only</b></font></p>\r\n</div>\r\n<div class=Section7>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>1.<span style='font:7.0pt arial'>&nbsp; " +
            "</span><b>Date</b> - the agreement should be dated the date the terms starts.</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>2.<span style='font:7.0pt arial'>&nbsp; </span><b>The property</b> " +
            "- this should include any additional relevant information such as if a garage or parking space is included (or not included).</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>3.<span style='font:7.0pt arial'>&nbsp; " +
            "</span><b>The landlord</b> - this should be the name of the person or persons who own the property, not the name of the letting agent" +
            ". If the property is owned by more than one person, the names of all the owners should be stated. Give the full name, i.e. Mrs Anne " +
            "Smith rather than just A Smith. </font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>4.<span style='font:7.0pt arial'>&nbsp; </span><b>The landlords " +
            "address</b> - there is a separate field for this as it is important that an address is given for the landlord that is in " +
            "England or Wales. Landlords living in Scotland or abroad can put their foreign address but must also put a contact address in Eng" +
            "land or Wales. If they do not, then the tenant is entitled to withhold the rent.</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>5.<span style='font:7.0pt arial'>&nbsp; </span><b>The tenant</b> - " +
            "there is quite a large field here as many tenancies have in the region of four tenants (or more). Often the tenants previous " +
            "address is put here also, but this is not essential. </font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>6.<span style='font:7.0pt arial'>&nbsp; </span><b>The term</b> - " +
            "the first field is for the period, e.g. six months, and the next field for the starting date. </font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>7.<span style='font:7.0pt arial'>&nbsp; </span>The " +
            "Housing Act 1988 provides for tenancy agreements to continue after the end of the fixed term (assuming the tenant does not leave) o" +
            "n a month to month basis (or week to week basis if rent is paid weekly). It is then called a 'periodic tenancy' as opposed to a 'f" +
            "ixed term' tenancy. This has been set out in this part of the agreement so both parties are clear about how the tenancy can be ended. </font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>8.<span style='font:7.0pt arial'>&nbsp; </span><b>The rent</b> " +
            "- there are two fields here, one of the rent figure and one of the day that it is payable. This is usually the anniversary of the" +
            " agreement, i.e. if the agreement starts on 15<sup>th</sup> June then rent will be payable on 15<sup>th</sup> of the month. This agreement provide" +
            "s for rent to be paid monthly only. </font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>9.<span style='font:7.0pt arial'>&nbsp; </span><b>The deposit</b> - " +
            "these now need to be held under one of the government authorised tenancy deposit protection schemes. Landlord-Law members can find further information on these on the Landlord-Law site. The tenant must be informe" +
            "d by notice which scheme is being used or penalties will apply. The scheme administrators will provide the form to be used. If no d" +
            "eposit is taken then just leave this section blank. </font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>10.<span style='font:7.0pt arial'>&nbsp; </span><b>The Inventory</b> (sometimes " +
            "known as a schedule of condition) - this should be prepared and cover all items at the property which belong to the landlord. Ideal" +
            "ly it should contain details about the condition of all items and the property (in case there is an argument about this later in co" +
            "nnection with the damage deposit). It should be signed by the landlord and tenant and a copy annexed to both copies of the agreement" +
            ". Landlords may wish to consider using a professional inventory clerk for this work. Even if a property is let unfurnished it is a" +
            " good idea to provide an inventory as the landlord will often supply such things as carpets and light shades, and the inventory can" +
            " also give details about the condition of the doors, windows and walls.</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>11.<span style='font:7.0pt arial'>&nbsp; </span><b>Insurance</b> - the agreement provides for the landlord to insure the property and the contents that belong to him i.e. the it" +
            "ems on the inventory. The tenant should be told that he is responsible for insuring his own possessions. Landlords are advised to" +
            " ensure that the insurance policy that they take out is suitable for rented property and the type of tenant (e.g. some policies may" +
            " exclude students, housing benefit tenants, and asylum seekers). Clause 3.2 provides for a copy of the insurance policy to be prov" +
            "ided to the tenant. This is to ensure that the landlord can enforce clauses against the tenant which make him liable if his actions " +
            "invalidate the policy. </font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>12.<span style='font:7.0pt arial'>&nbsp; </span><b>Pets.</b> Clauses which " +
            "forbid pets altogether will be deemed 'unfair' under the unfair terms regulations (because they could apply to a goldfish for ex" +
            "ample) so the clause provides for keeping pets but only with the landlords written permission.</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>13.<span style='font:7.0pt arial'>&nbsp; </span><b>Repairs.</b> Landlords are reminded " +
            "that section 3 sets out repairing covenants which are imposed on them by the Landlord and Tenant Act 1985.</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>14.<span style='font:7.0pt arial'>&nbsp; </span><b>Smoking.</b> In a recent case where " +
            "a fire was caused by a cigarette left smoldering by an occupier of a shared house, the Judge held that the landlord should have fo" +
            "rbidden smoking on safety grounds. For this reason this tenancy agreement provides for no smoking, however this clause can be delete" +
            "d if you wish. If you allow smoking, you should install smoke alarms in the property (this may be advisable anyway).</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>15.<span style='font:7.0pt arial'>&nbsp; </span><b>Ending the agreement.</b> The " +
            "OFT have advised that an absolute prohibition on assignment and subletting during the fixed term may be deemed 'unfair' and theref" +
            "ore invalid. However landlords will want to have control over who is in the property. This agreement gets around this problem by prov" +
            "iding for tenants to be able to end the agreement after the first three months of the term if they can find a suitable alternative" +
            " tenant, and provided they reimburse the landlords reasonable costs. This allows the tenant to end the tenancy but leaves it up to " +
            "the landlord whether he actually grants a new tenancy to the replacement tenant found. </font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>16.<span style='font:7.0pt arial'>&nbsp; </span><b>Items left behind</b> at the " +
            "property after the tenant has gone - before sending the letter out, landlords should read the FAQ on ending the tenancy agreement" +
            " on the Landlord-Law site.</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>17.<span style='font:7.0pt arial'>&nbsp; </span><b>Gas Safety Regulations</b>. Landlords" +
            " are reminded of their obligations under these Regulations (e.g. the provision of an annual certificate - contact the HSE Gas S" +
            "afety Advice line for further details - 0800 300363) and under the Furniture and Furnishings, and the Electrical Equipment regulation" +
            "s (contact your local Trading Standards Office for further information).</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>18.<span style='font:7.0pt arial'>&nbsp; </span><b>Stamp duty</b>. Few tenancy " +
            "agreements now need to be stamped. Further information can be obtained from the Inland Revenue Stamp Duty Helpline on 0845 603 0135" +
            "</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>19.<span style='font:7.0pt arial'>&nbsp; </span><b>Signing formalities</b>. As regards " +
            "signature of the form, provided the term is less than three years, the tenant is paying a market rent, and the term starts immed" +
            "iately, there is no need for signatures to be witnessed.</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>20.<span style='font:7.0pt arial'>&nbsp; </span>Do not allow the tenants into occupatio" +
            "n of the property until you hold the tenancy agreement with their original signatures on it (<b>not</b> a fax " +
            "or a scanned copy).</font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>21.<span style='font:7.0pt arial'>&nbsp; </span>For further " +
            "information about landlord's responsibilities, see the information on the Landlord-Law site or read Tessa Shepperson's book. '" +
            "Do-it-Yourself Residential Lettings published by Lawpack. </font></p>\r\n" +
            "<p class=MsoNormal style='margin-left:18.0pt;text-indent: -18.0pt'><font face='arial' size='1'>22.<span style='font:7.0pt arial'>&nbsp; </span>If this standard " +
            "agreement does not meet your requirements, and you wish us to amend it, this can be done for a fixed - see the Legal Services section" +
            " of Landlord-Law Online at www.landlordlaw.co.uk.</font></p></div></body></html>";

            // Read Landlord (Portfolio) details
            DataTable objRAgreement = objPTMDBAccess.TableDataLoad("Portfolio",  new PTMDBParameterSimple("PortfolioId", AlteRix.PTMUtils.PTMUtilsCommon.PTMCSession.SessionInstance.Portfolio.PortfolioID), false);

            // Next Read Property
            DataTable objProperty = objPTMDBAccess.TableDataLoad("PropertyDetail", new PTMDBParameterSimple("PropertyId", objThist.Rows[0]["PropertyId"].ToString()), false);

            // Read Address
            DataTable objAddress = objPTMDBAccess.TableDataLoad("Address", new PTMDBParameterSimple("AddressId", objProperty.Rows[0]["AddressId"].ToString()), true);

            // Read Tenant
            DataTable objTenant = objPTMDBAccess.TableDataLoad("Tenant", new PTMDBParameterSimple("TenantId", objThist.Rows[0]["TenantId"].ToString()), false);
            
            // This helper serves two steps below: it builds the associated persons text for the
            // tenant name, and it flattens the address table before the merge.
            PTMReportHelper objTHelper = new PTMReportHelper();

            // The associated persons are looked up by the same m_TenancyID used for the tenancy
            // history row, not by the TenantId read from that row.
            string tenantList = objTHelper.ReadTenancyAssociatedPersons(m_TenancyID);
            // Overwrites FName in the first tenant row with first name, a space, last name and
            // then the associated persons text, so the report shows the combined text in the FName
            // column. For example, FName "Ann" and LName "Lee" with an empty list give "Ann Lee".
            // The list text is appended with no separator added here, so any spacing or
            // punctuation has to come from the helper's string. LName is left unchanged.
            objTenant.Rows[0]["FName"] = objTenant.Rows[0]["FName"].ToString() + " " + objTenant.Rows[0]["LName"].ToString() + tenantList;

            // The payment term id is read as a string, so it matches the string case labels of the
            // switch below; a database null becomes an empty string.
            string sRentTermId = objThist.Rows[0]["TenantPaymentTermId"].ToString();

            // Loads the rent term row with the same id so its columns take part in the merge; the
            // phrase built by the switch below comes from the id alone, not from this table.
            DataTable objRentTerm = objPTMDBAccess.TableDataLoad("TypeTenantRentTerm", new PTMDBParameterSimple("TypeTenantRentTermId", sRentTermId), false);

            

            // Defaults to an empty string, so an id outside the cases below leaves rent_txt empty
            // rather than null, and the report shows nothing after the rent amount.
            string strRentTerm = "";
            // Maps each known term id to a phrase with a leading space, so the phrase can be
            // placed straight after a rent figure. For example, id "4" with a rent of 500 reads
            // "500 per calendar month". Any other id, such as "8", "04" or an empty string,
            // matches no case.
            switch (sRentTermId)
            {
                // Id "1" gives the weekly phrase.
                case "1":
                    // The leading space keeps the phrase apart from the figure before it.
                    strRentTerm = " per week";
                    break;
                // Id "2" gives the fortnightly phrase.
                case "2":
                    // Also starts with a space, like every phrase in this switch.
                    strRentTerm = " per fortnight";
                    break;
                // Id "3" gives the four-weekly phrase.
                case "3":
                    // This phrase has no "per" in it, unlike the weekly, fortnightly and monthly
                    // phrases, so the text reads straight after the figure.
                    strRentTerm = " four weekly";
                    break;
                // Id "4" gives the calendar month phrase.
                case "4":
                    // Calendar month wording, kept apart from the four-weekly case of id "3".
                    strRentTerm = " per calendar month";
                    break;
                // Id "5" gives the quarterly phrase.
                case "5":
                    // The bracket spells out the quarter as three months in the printed text.
                    strRentTerm = " quarterly (3 months)";
                    break;
                // Id "6" gives the half-yearly phrase.
                case "6":
                    // Has no "per", like the four-weekly and quarterly phrases.
                    strRentTerm = " half yearly";
                    break;
                // Id "7" gives the annual phrase.
                case "7":
                    // The only phrase that starts with a capital letter; it is printed as written.
                    strRentTerm = " Annually";
                    break;
            }
            // Added to the tenancy history table so the phrase travels with that row through the
            // merges. Columns.Add throws a DuplicateNameException if the loaded table already has
            // a column named rent_txt, and the same holds for the day count column added earlier.
            objThist.Columns.Add("rent_txt", typeof(string));
            // Only the first row gets the phrase; any other rows in this table keep a null value
            // (DBNull) in rent_txt.
            objThist.Rows[0]["rent_txt"] = strRentTerm;     

            // Merge and Return Data Set.
            AlteRix.PTMUtils.PTMUtilsCommon.PTMCHelpers objHelpers = new AlteRix.PTMUtils.PTMUtilsCommon.PTMCHelpers();

            // Flattern Address
            objAddress = objTHelper.FlatternAddressData(objAddress); 

            // Starts as null and is replaced by each Merge2Tables result, so every step below
            // builds on what the steps before it returned.
            DataTable objReturn = null;
            // The tenancy history table, which now holds the day count and rent phrase columns, is
            // the left side of the first merge, with the portfolio table on the right. This is the
            // only call that passes true as its third argument.
            objReturn = objHelpers.Merge2Tables(objThist, objRAgreement, true, true);
            // Adds the property columns to the result so far; the property row was found through
            // the PropertyId of the tenancy row.
            objReturn = objHelpers.Merge2Tables(objReturn, objProperty, false, true);
            // Adds the tenant columns, including the rewritten FName that now holds the combined
            // names.
            objReturn = objHelpers.Merge2Tables(objReturn, objTenant, false, true);
            // Adds the address only after FlatternAddressData has replaced the loaded address
            // table, so the merge uses the flattened form.
            objReturn = objHelpers.Merge2Tables(objReturn, objAddress, false, true);
            // Adds the rent term table loaded with the same id that picked the rent phrase.
            objReturn = objHelpers.Merge2Tables(objReturn, objRentTerm, false, true);
            
            // Add Report Template Values
            objReturn = objHelpers.Merge2Tables(objReturn, objTemplate, false, true);

            // A new DataSet is built to hold the result, as the ProcessReport override has to
            // return a DataSet.
            DataSet objRet = new DataSet();
            // The merged table is the only table in the set, so the report fields are all columns
            // of this one table and not tables linked by relations.
            objRet.Tables.Add(objReturn);

            // Returns the set; the class keeps no reference to it or to any of the loaded tables,
            // and m_TenancyID stays set for a later call.
            return objRet;

        }
    
        #endregion
    }
}
