using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections;
using System.Text.RegularExpressions;
using System.Reflection;
using Ixleria.Torlafen.Contacts.Support;
using Core;
using Talteria.CRM.Core.Localization;
using Talteria.CRM.Core.Licensing;

namespace ASPNetPortal
{
	/// <summary>
	/// Functions class contains additional support functions
	/// </summary>
	public partial class Functions
	{
		#region static properties/methods		
		private static string _MoneyFormat=null;
		private static string _IntegralNumberFormat=null;
		private static string _RealNumberFormat=null;
		public readonly static int MaxResultsCount = Functions.GetIntFromAppSettings("MaxResultCount", true, 100);
		
		/// <summary>
		/// Format for numbers in FX format
		/// </summary>
		public static string MoneyFormat
		{
			get
			{
				if ( _MoneyFormat != null )
					return _MoneyFormat;
				
				_MoneyFormat =
					Functions.GetStringFromAppSettings("MoneyFormat");
				_MoneyFormat =
					_MoneyFormat.Replace("{CURRENCY}", License.Currency);
					

				return _MoneyFormat;
			}
		}

		/// <summary>
		/// Format for numbers in IN format
		/// </summary>
		public static string IntegralNumberFormat
		{
			get
			{
				if ( _IntegralNumberFormat != null )
					return _IntegralNumberFormat;
				
				_IntegralNumberFormat =
					Functions.GetStringFromAppSettings("IntegralNumberFormat");

				return _IntegralNumberFormat;
			}
		}

		/// <summary>
		/// Format for numbers in RE format
		/// </summary>
		public static string RealNumberFormat
		{
			get
			{
				if ( _RealNumberFormat != null )
					return _RealNumberFormat;
				
				_RealNumberFormat =
					Functions.GetStringFromAppSettings("RealNumberFormat");

				return _RealNumberFormat;
			}
		}

		/// <summary>
		/// IS TODAY
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static bool IsToday(DateTime dt)
		{
			if (dt.Month == DateTime.Now.Month)
			if (dt.Day == DateTime.Now.Day)
				return true;

			return false;
		}

		/// <summary>
		/// TestConnection
		/// </summary>
		/// <param name="connectionString"></param>
		/// <returns></returns>
		public static Exception TestConnection(string connectionString)
		{
			try
			{
				using (SqlConnection conn = new SqlConnection(connectionString))
				{
					conn.Open();
					conn.Close();
				}
			}
			catch (Exception exc)
			{
				return exc;
			}

			return null;
		}
		
		/// <summary>
		/// Show JS alert.
		/// </summary>
		/// <param name="page">Page</param>
		/// <param name="message">Alert message</param>
		public static void RegisterAlertScript(Page page, string message)
		{
			if (page != null && message != null && message.Length >0)
				page.RegisterStartupScript("AlertScript", "<script>alert( \"" + Dorledex.Core.JScriptUtils.ConvertToJScriptString(message) + "\" );</script>");
		}
		
		/// <summary>
		/// Get HashTable from string, which contain different fields and are separated by char 'delimiter'
		/// </summary>
		/// <param name="text">string</param>
		/// <param name="delimiter">delimiter between words</param>
		/// <returns></returns>
		public static Hashtable GetHashTableFromString(string text, char delimiter)
		{
			Hashtable ht = new Hashtable();
			if (text != null) 
			{
				string[] words = text.Split(delimiter);
				foreach (string str in words)
					if (str != null && str.Length > 0)
						if (!ht.ContainsKey(str))
							ht.Add(str, true);
			}
			return ht;
		}

		/// <summary>
		/// Retrieve string from AppSetting
		/// </summary>
		/// <param name="name">Key of setting to retrieve</param>
		/// <returns>Retrieved string</returns>
		public static string GetStringFromAppSettings(string name)
		{
			return GetStringFromAppSettings(name, false);
		}

		/// <summary>
		/// Retrieve string from AppSetting
		/// </summary>
		/// <param name="name">Key of setting to retrieve</param>
		/// <returns>Retrieved string</returns>
		public static string GetStringFromAppSettings(string name,bool allowEmpty)
		{
			string str = ConfigurationSettings.AppSettings[name];
			if (str == null)
			{
				string msg = string.Format(Translator.ReturnLocString("CONFIG_EXCEPTION_MissingKeyInWebConfig"),name);
				throw new TALTERIA.CRM.Core.Exceptions.Common.CRMConfigException(msg);
			}
			if (str.Length ==0 && !allowEmpty)
			{
				string msg = string.Format(Translator.ReturnLocString("CONFIG_EXCEPTION_NotDefinedKeyInWebConfig"),name);
				throw new TALTERIA.CRM.Core.Exceptions.Common.CRMConfigException(msg);
			}
			return str;
		}

		/// <summary>
		/// Retrieve integer from AppSetting
		/// </summary>
		/// <param name="name">Key of setting to retrieve</param>
		/// <returns>Retrieved integer</returns>
		public static int GetIntFromAppSettings(string name)
		{
			return GetIntFromAppSettings(name, false, -1);
		}
		
		/// <summary>
		/// Retrieve integer from AppSetting
		/// </summary>
		/// <param name="name">Key of setting to retrieve</param>
		/// <param name="allowEmpty">Is empty integet permisible</param>
		/// <returns>Retrieved value or defaultValue when allowEmpty == true and key is missig</returns>
		public static int GetIntFromAppSettings(string name, bool allowEmpty, int defaultValue)
		{
			string str = ConfigurationSettings.AppSettings[name];
			
			if (str == null && !allowEmpty)
			{
				string msg = string.Format(Translator.ReturnLocString("CONFIG_EXCEPTION_MissingKeyInWebConfig"),name);
				throw new TALTERIA.CRM.Core.Exceptions.Common.CRMConfigException(msg);
			}
			
			try
			{
				return (str == null && allowEmpty != false)? defaultValue : int.Parse(str);
			}
			catch (Exception exc)
			{
				string msg = string.Format(Translator.ReturnLocString("CONFIG_EXCEPTION_NotValidNumberKeyInWebConfig"),name);
				throw new TALTERIA.CRM.Core.Exceptions.Common.CRMConfigException(msg,exc);
			}
		}
		
		/// <summary>
		/// Retrieve Boolean from AppSetting
		/// </summary>
		/// <param name="name">Key of setting to retrieve</param>
		/// <returns>Retrieved Boolean</returns>
		public static bool GetBooleanFromAppSettings(string name)
		{
			string str = ConfigurationSettings.AppSettings[name];

			if (str == null || str.Length == 0)
			{
				string msg = string.Format(Translator.ReturnLocString("CONFIG_EXCEPTION_NotDefinedKeyInWebConfig"),name);
				throw new TALTERIA.CRM.Core.Exceptions.Common.CRMConfigException(msg);
			}
			
			try
			{
				return bool.Parse(str);
			}
			catch (Exception exc)
			{
				string msg = string.Format(Translator.ReturnLocString("CONFIG_EXCEPTION_NotValidKeyInWebConfig"),name);
				throw new TALTERIA.CRM.Core.Exceptions.Common.CRMConfigException(msg,exc);
			}
		}
		
		/// <summary>
		/// Show HttpContext.Current.Trace.Warn.
		/// </summary>
		/// <param name="category">Message</param>
		/// <param name="e">Exception</param>
		public static void ShowException(string category, Exception e)
		{
			if (HttpContext.Current != null)
				HttpContext.Current.Trace.Warn(category, string.Empty, e);
		}
		
		/// <summary>
		/// Gets trimmed string.
		/// </summary>
		/// <param name="stringToTrim">String to trim.</param>
		/// <returns>Trimmed string.</returns>
		public static string TrimString(string stringToTrim)
		{
			if (stringToTrim == null)
				return null;
			else
				return stringToTrim.Trim();

		}
		
		/// <summary>
		/// Gets images folder relative to web root.
		/// </summary>
		/// <returns>Images Folder.</returns>
		
		public static string GetCurrentImagesFolder
		{
			get
			{
				HttpContext context = HttpContext.Current;
				string style = string.Empty;

				if ((context != null) && (context.Session != null))
					style +=  context.Session["SelectedSkin"];

				if (style == null || style.Length == 0)
					style = DefaultStyle;

				return GetCurrentFullURL + "/images/" + style;
			}
		}
		
		public static string GetCurrentIcon
		{
			get
			{
				return GetCurrentImagesFolder + "/" + License.CurrentLicence.IconPath;
			}
		}

		/// <summary>
		/// Gets trimmed string to specified length.
		/// </summary>
		/// <param name="stringToTrim">String to trim.</param>
		/// <param name="lengthOfString">length of string</param>
		/// <returns>Trimmed string to specified length.</returns>		
		public static string TrimStringToSpecifiedLength(string stringToTrim, int lengthOfString)
		{
			if (!Regex.IsMatch(stringToTrim,@"^[&].+[;]$"))
			{
				string trimedStringForSize = HttpContext.Current.Server.HtmlDecode(stringToTrim);
				if (trimedStringForSize.Length > lengthOfString)
				{
					stringToTrim = trimedStringForSize;
					string trimmedString = stringToTrim.Substring(0,lengthOfString - 3);
					trimmedString +="...";
					return HttpContext.Current.Server.HtmlEncode(trimmedString);
				} 
			}
			return HttpContext.Current.Server.HtmlEncode(stringToTrim);
		}
		
		/// <summary>
		/// Gets trimmed not encoded string to specified length.
		/// </summary>
		/// <param name="stringToTrim">String to trim.</param>
		/// <param name="lengthOfString">length of string</param>
		/// <returns>Trimmed string to specified length.</returns>		
		public static string TrimStringToSpecifiedLengthNotEncoded(string stringToTrim, int lengthOfString)
		{
			if (!Regex.IsMatch(stringToTrim,@"^[&].+[;]$"))
			{
				string trimedStringForSize = HttpContext.Current.Server.HtmlDecode(stringToTrim);
				if (trimedStringForSize.Length > lengthOfString)
				{
					stringToTrim = trimedStringForSize;
					string trimmedString = stringToTrim.Substring(0,lengthOfString - 3);
					trimmedString +="...";
					return trimmedString;
				} 
			}
			return stringToTrim;
		}

		/// <summary>
		/// FilterSearchedText
		/// </summary>
		/// <param name="searchedString"></param>
		/// <returns></returns>
		public static string FilterSearchedText(string searchedString)
		{
			string searched = searchedString;
			string[]chars = {"[","'","%","_","-","^","/",".",";","=","~","|","<",">","@","&","*"};

			foreach(string character in chars) 
			{
				if (searched.IndexOf(character) >-1)
				{
					if (character == "'")
						searched = searched.Replace(character,character+character);
					else
						searched = searched.Replace(character,"["+character+"]");
				}
			}
			return searched;
		}

		/// <summary>
		/// MakeFilterValueFromPropertyInfoType
		/// </summary>
		/// <param name="propertyInfo"></param>
		/// <param name="example"></param>
		/// <returns></returns>
		public static string MakeFilterValueFromPropertyInfoType(System.Reflection.PropertyInfo propertyInfo, object example)
		{
			string val = null;
			object value = null;
		
			if (propertyInfo.CanRead)
			{
				value = propertyInfo.GetValue(example, null);
				if (value != null)
				{
					System.Type type = value.GetType();
					//Porporty is determined as value

					if (type.IsValueType || type.IsPrimitive || propertyInfo.PropertyType == typeof(string) ||
						propertyInfo.PropertyType == typeof(NullableGuid) ||
						propertyInfo.PropertyType == typeof(NullableDateTime) ||
						propertyInfo.PropertyType == typeof(NullableByte) ||
						propertyInfo.PropertyType == typeof(bool))
					{
						if (propertyInfo.PropertyType == typeof(string))
						{
							val = " LIKE '" + Convert.ToString(value).Replace("'","''") +"'";
							return val;
						}
						else if (propertyInfo.PropertyType == typeof(Guid))
						{
							val = "='" + Convert.ToString(value).Replace("'","''") +"'";
							return val;
						}
						else if (propertyInfo.PropertyType == typeof(DateTime))
						{
							val = "=#" + Convert.ToDateTime(value).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "#";
							return val;
						}
						else if(propertyInfo.PropertyType == typeof(NullableGuid))
						{
							if(value != null)
							{
								value = ((NullableGuid)value).ToString();

								if(value != null)
								{
									val = "='" + Convert.ToString(value).Replace("'","''") + "'";
									return val;
								}
							}
							return null;
						}
						else if(propertyInfo.PropertyType == typeof(NullableDateTime))
						{
							if(value!=null)
								if(!((NullableDateTime)value).IsNull)
								{
									val = "=#" + Convert.ToDateTime(value).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "#";
									return val;
								}

							return null;
						}
						else if(propertyInfo.PropertyType == typeof(NullableByte))
						{
							if(value != null)
							{
								value = ((NullableByte)value).ToString();

								if(value != null)
								{
									val = "=" + value.ToString();
									return val;
								}
							}

							return null;
						}
						else if(propertyInfo.PropertyType == typeof(NullableBool))
						{
							if(value != null)
							{
								value = ((NullableBool)value).ToString();

								if(value != null)
								{
									if(value.ToString().ToLower() == "true") val = "=1";
									else if(value.ToString().ToLower() == "false") val = "=0";
									return val;
								}
							}

							return null;
						}
						else if(propertyInfo.PropertyType == typeof(bool))
						{
							if(value != null)
							{
								value = ((bool)value).ToString();

								if(value != null)
								{
									if(value.ToString().ToLower() == "true") val = "=1";
									else if(value.ToString().ToLower() == "false") val = "=0";
									return val;
								}
							}

							return null;
						}
					
						val = "=" + value.ToString();
					}
					else if (value is Array)
					{
						string tmp = null;
						int[] arrTmp = value as int[];
						for (int i = 0; i < arrTmp.Length; i++)
						{
							tmp += arrTmp[i].ToString();
							if (i+1 < arrTmp.Length)
							tmp += ", ";

						}
						if (tmp != null) tmp = " IN ( " + tmp + " ) ";
						val = tmp;
					}


					return val;
				}
			}
			return val;
		}


		/// <summary>
		/// Determines if object can be converted to boolean.
		/// </summary>
		/// <param name="boolObject">Object to determine if is convertible.</param>
		/// <returns>True if it is else false.</returns>
		public static bool IsConvertibleToBool(object boolObject)
		{
			if (boolObject == null)
				return false;
				
			try
			{
				bool tmpBool = Convert.ToBoolean(boolObject);
			}
			catch
			{
				return false;
			}
			return true;

		}

		/// <summary>
		/// Determines if string can be converted to Guid.
		/// </summary>
		/// <param name="guid">string to determine if is convertible.</param>
		/// <returns>True if it is else false.</returns>
		public static bool IsConvertibleToGuid(string guid)
			{
			if (IsEmptyString(guid)) return false;
				
			try
			{
				Guid tmpGuid = new Guid(guid);
			}
			catch
			{
				return false;
			}
			return true;

		}

		/// <summary>
		/// Checks if <c>inputValue</c> is contained in checkExpression or null.
		/// if contains returns returnedValue else inputValue.
		/// </summary>
		/// <param name="inputValue">Input value.</param>
		/// <param name="returnedValue">Returned value.</param>
		/// <param name="checkIsNull">Checks if the inpuValue is null.</param>
		/// <param name="checkExpression">Values to be compared with input value.</param>
		/// <returns>Input value or returned value. </returns>
		public static object Nz(object inputValue, object returnedValue, bool checkIsNull, params object[] checkExpression)
		{
			ArrayList keepValues = new ArrayList();
			if (checkIsNull) keepValues.Add(null);
			keepValues.AddRange(checkExpression);
			if (keepValues.Contains(inputValue)) return returnedValue;
			else return inputValue;		
		}

		/// <summary>
		/// Attempts to retrieve value from property or field via reflection. If succedes
		/// and this value is not null returns this value else returns returnedValue parameter.
		///
		/// </summary>
		/// <param name="inputValue">Input value.</param>
		/// <param name="returnedValue">Returned value.</param>
		/// <param name="returnedPropertyName">Name of property/field to return value from.</param>
		/// <returns>Input value or returned value or null.</returns>		
		public static object Nz(object inputValue, object returnedValue, string returnedPropertyName)
		{
			
			if (inputValue == null) return returnedValue;
			else 
			{
				try 
				{
					MemberFilter myFilter = new MemberFilter(System.Type.FilterNameIgnoreCase);
					System.Type tp = inputValue.GetType();
					MemberInfo[] mInfo = tp.FindMembers(MemberTypes.Property, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance, myFilter, returnedPropertyName);
					
					if (mInfo !=null && mInfo.Length > 0)
					{
						PropertyInfo pInfo = mInfo[0] as PropertyInfo;
						if (pInfo != null)
							//Returns value if compare succedes
							return Nz(pInfo.GetValue(inputValue, null), returnedValue, true); 
					} 
					else 
					{
						mInfo = tp.FindMembers(MemberTypes.Field, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance, myFilter, returnedPropertyName);
						if (mInfo !=null && mInfo.Length > 0)
						{
							FieldInfo fInfo = mInfo[0] as FieldInfo;
							if (fInfo != null)
								//Returns value if compare succedes
								return Nz(fInfo.GetValue(inputValue), returnedValue, true);
						}
					}
				
				}
				catch{}
				
				return returnedValue; //nothing found - we assume that the property/field doesn't exist and return the defaultvalue

			}
		}

		/// <summary>
		/// Determines whether string is null or empty.
		/// </summary>
		/// <param name="checkedString">Checked string.</param>
		/// <returns>True if it is empty string and false if string is not empty.</returns>
		public static bool IsEmptyString(string checkedString)
		{
			if (checkedString != null && checkedString.Trim().Length > 0) return false;
			else return true;
		}
		

		/// <summary>
		/// Gets value from datatable row and converts if nesesery.
		/// </summary>
		/// <param name="dataRow">Data row where to look for data.</param>
		/// <param name="columnName">Name of column which value to get.</param>
		/// <param name="returnType">Return type of value.</param>
		/// <returns>Value from data row.</returns>
		public static object GetValueFromDataRow(DataRow dataRow, string columnName, Type returnType)
		{
			
			object columnValue = null; 
			if (dataRow != null) columnValue = dataRow[columnName];
			if (columnValue is DBNull) columnValue = null;
			
			if (returnType == typeof(NullableGuid))
				if (columnValue == null) return NullableGuid.Null; 
				else return new NullableGuid((Guid)columnValue);
			else if (returnType == typeof(NullableDateTime))
				if (columnValue == null) return NullableDateTime.Null; 
				else return new NullableDateTime((DateTime)columnValue);
			else return columnValue;
		}

		/// <summary>
		/// Converts object containing DBNull or Guid to NullableGuid.
		/// </summary>
		/// <param name="columnValue">Column value.</param>
		/// <returns>Converted value.</returns>
		public static NullableGuid ConvertToNullableGuid(object columnValue)
		{
			if (columnValue is DBNull || columnValue == null)
				return NullableGuid.Null;
			else
				return new NullableGuid((Guid)columnValue);
		}

		/// <summary>
		/// Converts object containing DBNull or DateTime to NullableDateTime.
		/// </summary>
		/// <param name="columnValue">Column value.</param>
		/// <returns>Converted value.</returns>
		public static NullableDateTime ConvertToNullableDateTime(object columnValue)
		{
			if (columnValue is DBNull || columnValue == null)
				return NullableDateTime.Null;
			else
				return new NullableDateTime((DateTime)columnValue);
		}

		/// <summary>
		/// Adds interface properties to list recursively.
		/// </summary>
		/// <param name="listOfProperties">Property collection where to put properties.</param>
		/// <param name="interfaceType">Type of interface, for which properties are added.</param>
		public static void AddInterfacePropertiesToList(ArrayList listOfProperties, Type interfaceType)
		{
			Hashtable propertyList = new Hashtable();
			AddInterfacePropertiesToList(propertyList, interfaceType);
			listOfProperties.AddRange(propertyList.Values);		
		}

		/// <summary>
		/// Adds interface properties to list recursively.
		/// </summary>
		/// <param name="listOfProperties">Property hash table where to put properties.</param>
		/// <param name="interfaceType">Type of interface, for which properties are added.</param>
		public static void AddInterfacePropertiesToList(Hashtable listOfProperties, Type interfaceType)
		{
			PropertyInfo[] propertyInfo = interfaceType.GetProperties();
			foreach(PropertyInfo currentProperty in propertyInfo)
				if (!listOfProperties.Contains(currentProperty.Name))
					listOfProperties.Add(currentProperty.Name, currentProperty);
			foreach(Type interfaceTmp in interfaceType.GetInterfaces())
				AddInterfacePropertiesToList(listOfProperties, interfaceTmp);
		}

		/// <summary>
		/// Removes chars from file name which are not valid for ASP.NET.
		/// </summary>
		/// <param name="FileName">Filename.</param>
		/// <returns>Valid filename.</returns>
		public static string RemoveInvalidFileNameChars(string FileName)
		{
			string[] InvalidFileValues = new string[] {"/", "\\", "[", "]", ":", ";","|","=", "*","?","\"","<",">"};
			foreach(string InvalidChar in InvalidFileValues)
				FileName = FileName.Replace(InvalidChar, string.Empty);
			FileName = FileName.Replace(" ", "_");
			string[] nonstd = new string[] {"á", "č", "ď", "ě", "é", "ë", "í", "ľ", "ň", "ó", "ö", "ř", "š", "ť", "ů", "ú", "ü", "ý", "ž"};
			string[] std = new string[] {"a", "c", "d", "e", "e", "e", "i", "l", "n", "o", "o", "r", "s", "t", "u", "u", "u", "y", "z"};
			for (int i=0; i<nonstd.Length; i++)
				FileName = FileName.Replace(nonstd[i], std[i]);
			return FileName;
		}

		/// <summary>
		/// Converts integer number to Guid format value.
		/// </summary>
		/// <param name="convertedNumber">Number to be converted.</param>
		/// <returns>Guid equivalent for input number.</returns>
		public static Guid ConvertInt32ToGuid(int convertedNumber)
		{
			// Get a byte array, representing an empty guid.
			byte[] empty = Guid.Empty.ToByteArray();
			// Get first four bytes of the empty guid, and convert this to an int.
			int convTmp = BitConverter.ToInt32(empty, 0);
			// Add the value of the lNumber to it, convert back to a byte array
			// and reverse it.
			byte[] tmpBuffer = BitConverter.GetBytes(convTmp + convertedNumber);
			Array.Reverse(tmpBuffer);

			// Copy this byte array over the last four bytes of the empty byte
			// array and create a new Guid from it.

			ArrayList tmpList = new ArrayList(new byte[16]);
			tmpList.SetRange(tmpList.Capacity - tmpBuffer.Length, tmpBuffer);
			return new Guid((byte[])tmpList.ToArray(typeof(byte)));
		}
		
		/// <summary>
		/// Gets e-mail templates folder relative to web root.
		/// </summary>
		/// <returns>E-mail templates folder.</returns>
		public static string GetCurrentEmailTemplatesFolder
		{
			get 
			{
				HttpContext context = HttpContext.Current;
				HttpRequest request = context.Request;
				string style = "" + context.Session["SelectedSkin"];
				if (IsEmptyString(style))
					style = DefaultStyle;
				return (request.ApplicationPath.Length == 1 ? string.Empty : request.ApplicationPath) + "/EMailTemplates/" + style;

			}
		}

		/// <summary>
		/// Gets full url.
		/// </summary>
		/// <returns>Full url.</returns>
		public static string GetCurrentFullURL
		{
			get
			{
				string currentFullURL = null;
				if (currentFullURL == null)
				{
					//Otherwise constructs one, that firstly appears
					HttpRequest request = HttpContext.Current.Request;
					string url = request.Url.GetLeftPart(System.UriPartial.Authority ) + (request.ApplicationPath.Length == 1 ? string.Empty : request.ApplicationPath);
					currentFullURL = url;
			}
				return currentFullURL;
			}
		}

		/// <summary>
		/// DefaultStyle
		/// </summary>
		public static string DefaultStyle
		{
			get
			{
				string defStyle = "" + Core.ExtendedConfigurationSettings.AppSettings["DefaultStyle"];
				if (defStyle.Length == 0) defStyle = "PortalCss";
				return defStyle;
			}		
		}

		/// <summary>
		/// Determines if string can be converted to integer.
		/// </summary>
		/// <param name="intString">string to determine if is convertible.</param>
		/// <returns>True if it is else false.</returns>
		public static bool IsConvertibleToInt32(string intString)
		{
			if (IsEmptyString(intString)) return false;
				
			try
			{
				int tmpNumber = Convert.ToInt32(intString);
			}
			catch
			{
				return false;
			}
			return true;

		}
		#endregion
	}
}
