using System ;
using System . Collections ;

namespace AlteRix . ALVORIAUtils . ALVORIAUtilsDB		// Do not change this namespace !!
{

/// <summary>
/// This class is similar to a two dimensional array. The parameters are
/// supplied as a column and value pair (SQL query parameters).
/// </summary>
///-----------------------------------------------------------------------
///
public class PTMDBParameterSimple
{
    /// <summary>
    /// The two lists are parallel: the column at index i pairs with the value at index i, so
    /// entries must only be added through Add, which grows both together.
    /// </summary>
    ArrayList		arrCols  = new ArrayList ( 32 );
    ArrayList		arrData  = new ArrayList ( 32 );

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="columnName">The name of the DB column</param>
	/// <param name="columnValue">Column value</param>
	///-----------------------------------------------------------------------
	///
	public PTMDBParameterSimple ( string columnName , object columnValue )
	{
		// A parameter set is never empty; the first pair is always supplied here.
		Add ( columnName , columnValue );
	}

	/// <summary>
	/// Add column names and values to the internal array lists to be
	/// used while accessing the DB engine for GET or POST db operations.
	/// </summary>
	/// <param name="columnName">DB column name</param>
	/// <param name="columnValue">DB column value</param>
	///-----------------------------------------------------------------------
	///
	public void Add ( string columnName , object columnValue )
	{
		// Duplicate column names are kept as separate entries, not merged.
		arrCols . Add ( columnName );
		arrData . Add ( columnValue );
	}

	/// <summary>
	/// Fetch a list of all the column names
	/// </summary>
	/// <returns>Array list of column names</returns>
	///-----------------------------------------------------------------------
	///
	public ArrayList GetColumnNames ()
	{
		// Returns the live list, not a copy, so changes made by the caller alter this parameter
		// set.
		return arrCols ;
	}

	/// <summary>
	/// Fetch a list of all the column values
	/// </summary>
	/// <returns>array list of column values</returns>
	///-----------------------------------------------------------------------
	///
	public ArrayList GetColumnValues ()
	{
		return arrData ;
	}

}

} // namespace AlteRix.ALVORIAUtils.ALVORIAUtilsDB
