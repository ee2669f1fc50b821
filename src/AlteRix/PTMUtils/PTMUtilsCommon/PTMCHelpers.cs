/*
 * Gathers independent static helpers: one applies proxy settings for the whole process, one names
 * the Windows version, two convert between images and PNG bytes, and two encrypt and decrypt with
 * a password. The others hash strings and bytes, reverse or hex-encode strings, or join two
 * single-row tables. They share no state apart from ENCRYPT_VECTOR, and they take settings,
 * logging and the fallback image from PTMCSettingsProvider, PTMCSession and PTMGUIDecorator.
 */
using System;
using System.Text;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Security;
using System.Security.Cryptography;
using System.IO;
using System.Resources;
using System.Net;

using AlteRix.PTMUtils.PTMUtilsGUI;




namespace AlteRix.PTMUtils.PTMUtilsCommon
{
	public class PTMCHelpers
	{


		/// <summary>
		/// Sets WebRequest.DefaultWebProxy for the whole process. With the proxy off it clears it
		/// and returns null; otherwise it installs and returns the proxy, adding credentials only
		/// when a proxy password is enabled.
		/// </summary>
		public static WebProxy InitGlobalProxy()
		{
			if(PTMCSettingsProvider.Settings.useProxy == false)
			{
				WebRequest.DefaultWebProxy =null;
				return null;
			}
			

			WebProxy proxy = new WebProxy(PTMCSettingsProvider.Settings.ProxyServer , PTMCSettingsProvider.Settings.ProxyPort);
			if(PTMCSettingsProvider.Settings.useProxyPassword==true)
			{
				proxy.Credentials = new NetworkCredential(PTMCSettingsProvider.Settings.ProxyUser,PTMCSettingsProvider.Settings.ProxyPass);
			}
			
			WebRequest.DefaultWebProxy = proxy;
			return proxy;
		}
		public static string GetOSVersion()
		{
			string strReturn;
			strReturn = System.Environment.OSVersion.ToString();

			OperatingSystem osInfo = System.Environment.OSVersion;
			string operatingSystem ="Unknown";
	
			// Win32Windows is told apart by its minor version and Win32NT by its major version,
			// where 5.0 is 2000 and any other 5.x is XP. Other versions keep "Unknown", so NT 6.1
			// gives "Unknown(" plus the raw OSVersion text plus ")".
			switch (osInfo.Platform)
			{
				case PlatformID.Win32Windows:
				{
					switch(osInfo.Version.Minor)
					{
						case 0:
						{
							operatingSystem ="Windows 95";
							break;
						}
						case 10:
						{
							operatingSystem ="Windows 98";
							break;
						}
						case 90:
						{
							operatingSystem ="Windows Me";
							break;
						}
					}
					break;
				}
				case PlatformID.Win32NT:
				{
					switch(osInfo.Version.Major)
					{
						case 3:
						{
							operatingSystem ="Windows NT 3.51";
							break;
						}
						case 4:
						{
							operatingSystem ="Windows NT 4.0";
							break;
						}
						case 5:
						{
							if(osInfo.Version.Minor ==0)
							{
								operatingSystem ="Windows 2000";
							}
							else
							{
								operatingSystem ="Windows XP";
							}
							break;
						}

					}
					break;
				}
			}
			return operatingSystem+ "("+strReturn+")";
		}


		public static Image ConvertorBytes2Image(byte [] byteArray) 
		{ 
			try 
			{  
				// The stream stays open because a Bitmap built from a stream needs that stream for
				// as long as the bitmap exists.
				MemoryStream ms = new MemoryStream(byteArray); 
				System.Drawing.Bitmap bm= new System.Drawing.Bitmap(ms);
			
				return bm;
			} 
			catch(Exception ex) 
			{ 		
				// Bytes that are not a readable image are logged and replaced with the library's
				// empty image.
				PTMCSession.LogEventToFile(ex.Message);
				return PTMGUIDecorator.Instance.GraphicResourceLibrary.GetEmptyImage();
			} 
		} 
		/// <summary>
		/// A null image gives an empty array, and so does any failure, after logging; otherwise the
		/// image is copied into a Bitmap and saved as PNG.
		/// </summary>
		public static byte[] ConvertorImage2Bytes(Image image) 
		{ 
			byte[] result = new byte[] {}; 

			try 
			{
				if (image == null)
				{
					return result; 
				}

				Bitmap bm = new Bitmap(image); 
				MemoryStream ms = new MemoryStream(); 
				bm.Save(ms, System.Drawing.Imaging.ImageFormat.Png); 
				result = ms.ToArray(); 
			} 
			catch(Exception ex) 
			{ 		
				PTMCSession.LogEventToFile(ex.Message);
			} 

			return result; 
		} 

		#region Criptiranje
		private static string ENCRYPT_VECTOR = "IV_PLACEHOLDER";
		


		#region READ
		//criptirane
		public static byte[] CypherEncrypt(byte[] clearData, string password)
		{
			// With Rijndael's default sizes the key is 32 bytes and the IV 16; the generated key
			// and IV only supply those lengths before both are replaced. The password is padded
			// with 'x' and cut to 32 characters, so "abc" becomes "abc" followed by 29 'x', and
			// characters past 32 are ignored; ENCRYPT_VECTOR is treated the same way to 16. ASCII
			// encoding turns any non-ASCII character into '?'.
			string aux=ENCRYPT_VECTOR;
			MemoryStream memStream= new MemoryStream();
			RijndaelManaged RMCrypto = new RijndaelManaged();

			RMCrypto.GenerateKey();
			int i;
			for(i=password.Length;i<RMCrypto.Key.Length;i++)
				password = password + "x";

			RMCrypto.GenerateIV();
			for(i=aux.Length;i<RMCrypto.IV.Length;i++)
				aux = aux + "x";

			RMCrypto.Key = System.Text.Encoding.ASCII.GetBytes(password.Substring(0,RMCrypto.Key.Length));
			RMCrypto.IV = System.Text.Encoding.ASCII.GetBytes(aux.Substring(0,RMCrypto.IV.Length));
			

			CryptoStream cs = new CryptoStream(memStream, 
				RMCrypto.CreateEncryptor(),
				CryptoStreamMode.Write);

			cs.Write(clearData, 0, clearData.Length);
			// Writes the final padded block, without which the output would lack its last block.
			cs.FlushFinalBlock();

			memStream.Close();
			cs.Close();
			cs=null;
			RMCrypto = null;
			
			// ToArray still works on a closed MemoryStream, so the result can be read after Close.
			return memStream.ToArray();
		}
		//decriptirane
		public static byte[] CypherDecrypt(byte[] cryptedData, string password)
		{
			// Derives the key and IV exactly as CypherEncrypt does, so data decrypts only with the
			// same password; a wrong password usually makes FlushFinalBlock throw on bad padding.
			string aux=ENCRYPT_VECTOR;
			MemoryStream memStream= new MemoryStream();
			RijndaelManaged RMCrypto = new RijndaelManaged();
			
			RMCrypto.GenerateKey();
			int i;
			for(i=password.Length;i<RMCrypto.Key.Length;i++)
				password = password + "x";

			RMCrypto.GenerateIV();
			for(i=aux.Length;i<RMCrypto.IV.Length;i++)
				aux = aux + "x";

			RMCrypto.Key = System.Text.Encoding.ASCII.GetBytes(password.Substring(0,RMCrypto.Key.Length));
			RMCrypto.IV = System.Text.Encoding.ASCII.GetBytes(aux.Substring(0,RMCrypto.IV.Length));
			CryptoStream cs = new CryptoStream(memStream, 
				RMCrypto.CreateDecryptor(),
				CryptoStreamMode.Write);

			cs.Write(cryptedData, 0, cryptedData.Length);
			cs.FlushFinalBlock();

			memStream.Close();
			cs.Close();
			
			cs=null;
			RMCrypto = null;
			return memStream.ToArray();

		}

		#endregion

		#endregion

		#region Others
		/// <summary>
		/// Recurses once per character: "abc" is ReverseString("bc") + "a" = "cb" + "a" = "cba".
		/// </summary>
		public static string    ReverseString(string strParam)
		{
			if(strParam.Length<=1)
				return strParam;
			return ReverseString(strParam.Substring(1))+strParam.Substring(0,1);
		}


		/// <summary>
		/// Writes each ASCII byte in uppercase hex without padding, so "AB" gives "4142" but a byte
		/// below 16 gives a single digit; non-ASCII characters become '?' (3F).
		/// </summary>
		public static string StringToHEX(string stringValue)
		{
			if(stringValue.Length == 0)
			{
				return "";
			}
			string strReturn = "";
			byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(stringValue);
			for(int i =0;i<byteArray.Length;i++)
			{
				strReturn+=byteArray[i].ToString("X") ;
			}
			return strReturn;
		}

		/// <summary>
		/// Hashes the ASCII bytes of the string and returns 32 uppercase hex digits; the overload
		/// below does the same for raw bytes.
		/// </summary>
		public static string MD5(string valueToHash)
		{
			MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
			
			byte[] hashedDataBytes = md5Hasher.ComputeHash( System.Text.Encoding.ASCII.GetBytes(valueToHash) );

			StringBuilder hashedDataStr = new StringBuilder( hashedDataBytes.Length * 2 );
			
			for ( int i = 0; i < hashedDataBytes.Length; i++ )
			{
				hashedDataStr.AppendFormat( "{0:X2}", hashedDataBytes[i] );
			}
			return hashedDataStr.ToString();

		}
		public static string MD5(byte[] data)
		{
			MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
			
			byte[] hashedDataBytes = md5Hasher.ComputeHash( data );

			StringBuilder hashedDataStr = new StringBuilder( hashedDataBytes.Length * 2 );
			
			for ( int i = 0; i < hashedDataBytes.Length; i++ )
			{
				hashedDataStr.AppendFormat( "{0:X2}", hashedDataBytes[i] );
			}
			return hashedDataStr.ToString();

		}

		/// <summary>
		/// Builds one table named after the first, holding the columns of both tables in order and
		/// one row with their values; each input must hold exactly one row. With renaming, columns
		/// become "Table.Column", so tables A and B that both have Id give "A.Id" and "B.Id";
		/// without it, a repeated name makes Columns.Add throw.
		/// </summary>
		public DataTable Merge2Tables(DataTable table01 , DataTable table02 , bool bRenameColumnsForFirstTable , bool bRenameColumnsForSecondTable)
		{

			if(table01.Rows.Count !=1)
			{
				throw (new Exception("Merge2Tables fails: the first table is empty or contains more than one row."));
			}
			if(table02.Rows.Count !=1)
			{
				throw (new Exception("Merge2Tables fails: the second table is empty or contains more than one row."));
			}

			string strTable1Name = table01.TableName;
			string strTable2Name = table02.TableName;
			string strDot = ".";
			//fill the new table
			ArrayList arrList = new ArrayList();
			DataTable dtRet = new DataTable(strTable1Name);
			for(int i =0;i<table01.Columns.Count;i++)
			{
				string strColumnName = table01.Columns[i].ColumnName;
				if(bRenameColumnsForFirstTable)
				{
					strColumnName = strTable1Name+strDot+strColumnName ;
				}
				dtRet.Columns.Add(strColumnName ,table01.Columns[i].DataType );
				arrList.Add(table01.Rows[0][i]);
			}

			for(int i =0;i<table02.Columns.Count;i++)
			{
				string strColumnName = table02.Columns[i].ColumnName;
				if(bRenameColumnsForSecondTable)
				{
					strColumnName = strTable2Name+strDot+strColumnName ;
				}
				dtRet.Columns.Add(strColumnName ,table02.Columns[i].DataType );

				arrList.Add(table02.Rows[0][i]);
			}
			DataRow dr =  dtRet.NewRow();
			dr.ItemArray = arrList.ToArray();
			dtRet.Rows.Add(dr);

			return dtRet;

		}
		#endregion

	}//end class
}//en  namespace
