/*
 * Declares shared event delegates and plain data types across several namespaces: handlers for
 * control clicks, dirty-state changes and download status, value structs that describe GUI
 * controls, grids, grid columns and column styles, and the kinds of licence request. None of them
 * holds logic; callers fill in and read the values.
 */
using System;


namespace AlteRix.PTMUtils.PTMUtilsEvents
{
    /// <summary>
    /// A delegate handler for PTMControl click events.
    /// </summary>
    public delegate void PTMEClickEventHandler(Object sender, PTMEControlEventArgs e);
    /// <summary>    
    /// A delegate handler for the data dirty transition event
    /// </summary>
    public delegate void PTMEDataStateEventHandler(Object sender, PTMEDataStateEventArgs e);
}

namespace AlteRix.PTMUtils.PTMUtilsGUI
{
    /// <summary>
    /// PTMGUIControl
    /// </summary>
    public struct PTMGUIControl
    {
        public string resourceID;
        public string resourceText;
        public string resourceTooltip;
        public int resourceSize;
        public bool resourceIsRequred;
        public int resourceImageIndex;
        public byte resourceImageSize;
    }

    /// <summary>
    /// A default PTMGUIGrid has a null gridColumns array, so code that walks the columns must check
    /// for null first.
    /// </summary>
    public struct PTMGUIGrid
    {
        public System.String gridName;
        public PTMGUIGridColumn[] gridColumns;
    }

    /// <summary>
    /// Font is a class, so copies of this struct share one Font object.
    /// </summary>
    public struct PTMGUIGridColumnStyle
    {
        public System.String styleName;
        public System.Drawing.Color styleForeColor;
        public System.Drawing.Color styleBackColor;
        public System.Drawing.Font styleFont;
        public System.Windows.Forms.HorizontalAlignment styleAlignment;
    }

 public struct PTMGUIGridColumn
    {
        public System.String columnFieldName;
        public System.String columnCaption;
        public System.String columnDisplayFormat;
        public System.Int32 columnWidth;
        public System.Boolean columnIsSizeble;
        public System.Boolean columnIsFilter;
        public System.Boolean columnIsReadOnly;
        public System.Boolean columnIsSortable;
        public System.Boolean columnIsHidden;
        public System.String columnStyleName;

        public System.Int32 columnType;
    }

}

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsLicence
{
    /// <summary>
    /// PTMLicenseRequestType
    /// </summary>
    public enum PTMLicenseRequestType
    {
        /// <summary>
        /// Members take 0, 1 and 2 in order, so RequestLicense is the default value.
        /// </summary>
        RequestLicense,
        CheckForRefund,
        GetLicenseExpiryDate
    }
}

namespace AlteRix.ALVORIAUtils.ALVORIAUtilsAutoUpdate
{
    public delegate void PTMAUDownloadStatus(object sender, PTMAUDownloadStatusEventArgs e);

}
