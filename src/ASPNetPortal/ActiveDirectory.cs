/*
 * Looks up person entries in the directory over LDAP and returns them as DataTables, with one
 * column per requested attribute and one column for each result's path. The domain to search comes
 * from the LDAPPathToCurrentDomain setting. When that setting is empty, it is built from RootDSE's
 * dnsHostName and default naming context, and can then be swapped for the naming context of the
 * crossRef partition whose cn equals the license group name. RootDSE, its naming context and its
 * host name are kept in static fields after the first successful read, so later lookups reuse
 * them. All queries go through GetObjects, which traces directory errors and returns the rows read
 * so far.
 */
namespace ASPNetPortal
{
	using System;
	using System.DirectoryServices;
	using System.Data;
	using System.Text;
	using Dorledex.Core;
	using ASPNetPortal.Components;
	using Talteria.CRM.Core.Licensing;
	using ConvertFunctions=Dorledex.Core.ConvertFunctions;

	public class ActiveDirectory
	{
		public ActiveDirectory() {}

		public static string GetAppSettingLDAPPathToCurrentDomain {get{return Core.ExtendedConfigurationSettings.AppSettings["LDAPPathToCurrentDomain"];}}

		public const string LDAPRootDSEPath="LDAP://RootDSE";
		private const string LDAPRootDefaultNamingContextName="DefaultNamingContext";
		private const string LDAPRootConfigurationNamingContextName="configurationNamingContext";
        private const string LDAPRootDnsHostNameName="dnsHostName";

		#region CACHED OBJECTS

		/// <summary>
		/// These are shared by every caller in the process. Once set, nothing in this class clears
		/// them, so a later change on the directory side is not picked up.
		/// </summary>
		static DirectoryEntry CachedRootDSE=null;
		static String CachedLDAPRootDefaultNamingContext=null;
		static String CachedLDAPRootDnsHostName=null;

		public static DirectoryEntry GetRootDSE
		{
			get
			{
				TraceFunctions.WriteToTrace("GetRootDSE","started");
				DirectoryEntry ResultDirectoryEntry=null;
				try
				{
					if (CachedRootDSE!=null) return CachedRootDSE;
					// If RootDSE can't be reached, null is returned and nothing is cached, so the
					// next call tries again.
					if (DirectoryEntry.Exists(LDAPRootDSEPath))
					{
						TraceFunctions.WriteToTrace("GetRootDSE_LDAPRootDSEPath",LDAPRootDSEPath);
						// Null user name and password make the bind use the identity the process
						// runs under, with the flags in CurrentAuthenticationTypes.
						ResultDirectoryEntry=new DirectoryEntry(LDAPRootDSEPath,null,null,CurrentAuthenticationTypes);
						CachedRootDSE=ResultDirectoryEntry;
					}
				}
				catch(Exception ex)
				{
					TraceFunctions.AddExceptionToTrace(ex);
					TraceFunctions.WriteToTrace("GetRootDSE","done");
					return null;
				}
				TraceFunctions.WriteToTrace("GetRootDSE","done");
				return ResultDirectoryEntry;
			}
		}

		public static DirectoryEntry GetPartitionsInConfigurationOfRootDSE
		{
			get
			{
				try
				{
					TraceFunctions.WriteToTrace("GetPartitionsInConfigurationOfRootDSE","started");
					DirectoryEntry rootDSE=GetRootDSE;
					if (rootDSE!=null)
						if (rootDSE.Properties.Contains(LDAPRootConfigurationNamingContextName))
					{
						string s=rootDSE.Properties[LDAPRootConfigurationNamingContextName][0].ToString();
						TraceFunctions.WriteToTrace("GetPartitionsInConfigurationOfRootDSE_ConfigurationNamingContext",s);
                        string p = "LDAP://" + GetLDAPRootDnsHostName + "/CN=Partitions," + s;
						if (DirectoryEntry.Exists(p))
						{
							// The caller receives an open entry. GetCurrentDomain closes it after
							// its search.
							DirectoryEntry de=new DirectoryEntry(p,null,null,CurrentAuthenticationTypes);
							TraceFunctions.WriteToTrace("GetPartitionsInConfigurationOfRootDSE_PartitionPath",p);
							TraceFunctions.WriteToTrace("GetPartitionsInConfigurationOfRootDSE","done");
							return de;
						}
					}
				}
				catch(Exception ex)
				{
					TraceFunctions.AddExceptionToTrace(ex);
					TraceFunctions.WriteToTrace("GetPartitionsInConfigurationOfRootDSE","done");
					return null;
				}
				TraceFunctions.WriteToTrace("GetPartitionsInConfigurationOfRootDSE","done");
				return null;
			}
		}

		public static DirectoryEntry GetCurrentDomain
		{
			get
			{
				try
				{
					TraceFunctions.WriteToTrace("GetCurrentDomain","started");
					// The configured path always wins. The discovery branch below runs only when
					// the setting is empty.
					string resultCurrentDomainPath=GetAppSettingLDAPPathToCurrentDomain;
					if (Functions.IsEmptyString(resultCurrentDomainPath))
					{
						string s=GetLDAPRootDefaultNamingContext;
						if (!Functions.IsEmptyString(s))
						{
							// The default result is host/defaultNamingContext. For example,
							// dc1.example.com/DC=example,DC=com.
							resultCurrentDomainPath=GetLDAPRootDnsHostName+"/"+s;
							string groupName=(new PortalBase()).License.GroupName;
							TraceFunctions.WriteToTrace("GetCurrentDomain_GroupName",groupName);
							if (!Functions.IsEmptyString(groupName))
							{
								TraceFunctions.WriteToTrace("GetCurrentDomain_GroupName",groupName);
								DirectoryEntry partitionsInConfigurationOfRootDSE=GetPartitionsInConfigurationOfRootDSE;
								if (partitionsInConfigurationOfRootDSE!=null)
								{
									// The crossRef entries under CN=Partitions describe
									// partitions. The first one whose cn equals the group name
									// provides the nCName that replaces the default path. If no
									// entry matches, the default path stays.
									DataTable objs=GetObjects(partitionsInConfigurationOfRootDSE,
										"(&(objectClass=crossRef)(cn="+groupName+"))",
										new string[] {"cn","nCName"},
										SearchScope.Subtree);
									if (objs.Rows.Count>0)
									{
										string nCName=objs.Rows[0]["nCName"] as string;
										if (!Functions.IsEmptyString(nCName))
										{
											TraceFunctions.WriteToTrace("GetCurrentDomain_GroupNameDomain",nCName);
											resultCurrentDomainPath=GetLDAPRootDnsHostName+"/"+nCName;
										}
									}
									partitionsInConfigurationOfRootDSE.Close();
								}
							}
						}
					}

					TraceFunctions.WriteToTrace("GetCurrentDomain_Domain",resultCurrentDomainPath);
					string currentDomainPath="LDAP://"+resultCurrentDomainPath;
					TraceFunctions.WriteToTrace("GetCurrentDomain_CurrentDomainPath",currentDomainPath);
					// If the path doesn't resolve, null is returned. GetObjects then treats the
					// null root as "no results" and returns an empty table.
					if (DirectoryEntry.Exists(currentDomainPath))
					{
						DirectoryEntry de=new DirectoryEntry(currentDomainPath,null,null,CurrentAuthenticationTypes);
						TraceFunctions.WriteToTrace("GetCurrentDomain_UsePropertyCache",de.UsePropertyCache.ToString());
						TraceFunctions.WriteToTrace("GetCurrentDomain","done");
						return de;
					}
				}
				catch(Exception ex)
				{
					TraceFunctions.AddExceptionToTrace(ex);
					TraceFunctions.WriteToTrace("GetCurrentDomain","done");
					return null;
				}
				TraceFunctions.WriteToTrace("GetCurrentDomain","done");
				return null;
			}
		}

		#endregion

		public static DataTable GetUsersForPortal
		{
			get
			{
				TraceFunctions.WriteToTrace("GetUsersForPortal","started");
				// An unreachable directory also ends up as zero rows here, so both cases fall back
				// to the portal's own user list.
				DataTable result=GetUsersForPortalWithAttrs(GetProperiesToLoad);

				//если Active Directory не найден, то формируем список внутренних контактов
				if (result.Rows.Count==0)
				{
					// Fallback rows fill only sn and mail. Every other attribute column stays
					// null.
					UsersDB db=new UsersDB();
					DataTable userInfo=db.GetAllUsers();
					foreach( DataRow info in userInfo.Rows )
					{
						DataRow nextRow=result.NewRow();
						nextRow["sn"]=info["Name"];
						// Concatenating with "" turns a null or DBNull Email into an empty string
						// instead of throwing.
						string mailAddress = "" + info["Email"];
						nextRow["mail"]= Coral.Components.Functions.GetEmailAddressFromUser(mailAddress);
						result.Rows.Add(nextRow);
					}
				}

				TraceFunctions.WriteToTrace("GetUsersForPortal","done, result.Rows.Count="+result.Rows.Count);
				return result;
			}
		}

		//получить список атрибутов
		public static string[] GetProperiesToLoad
		{
			get
			{
				// The setting is a pipe-separated attribute list, for example "sn|mail", which
				// gives two columns. An empty setting uses the default list below.
				string s=Core.ExtendedConfigurationSettings.AppSettings["ActiveDirectoryAttibutes"];
				if (Functions.IsEmptyString(s)) s="sAMAccountName|sn|givenName|mail|name|homephone|mobile|telephoneNumber|title|cn|objectGUID";
				return s.Split('|');
			}
		}

		private static string GetLDAPRootDefaultNamingContext
		{
			get
			{
				try
				{
					// The empty check means a failed read is retried on the next call. Once a
					// value is stored, it is never read again from the directory.
					if (Functions.IsEmptyString(CachedLDAPRootDefaultNamingContext))
					{
						DirectoryEntry rootDSE=GetRootDSE;
						if (rootDSE!=null)
							if (rootDSE.Properties.Contains(LDAPRootDefaultNamingContextName))
								CachedLDAPRootDefaultNamingContext=rootDSE.Properties[LDAPRootDefaultNamingContextName][0].ToString();
					}
					return CachedLDAPRootDefaultNamingContext;
				}
				catch(Exception ex)
				{
					TraceFunctions.AddExceptionToTrace(ex);
					return null;
				}
			}
		}

        private static string GetLDAPRootDnsHostName
        {
            get
            {
                try
                {
                    // Works the same way as the naming-context cache above: an empty value is
                    // retried, and a stored one is kept.
                    if (Functions.IsEmptyString(CachedLDAPRootDnsHostName))
                    {
                        DirectoryEntry rootDSE = GetRootDSE;
                        if (rootDSE != null)
                            if (rootDSE.Properties.Contains(LDAPRootDnsHostNameName))
                                CachedLDAPRootDnsHostName = rootDSE.Properties[LDAPRootDnsHostNameName][0].ToString();
                    }
                    return CachedLDAPRootDnsHostName;
                }
                catch (Exception ex)
                {
                    TraceFunctions.AddExceptionToTrace(ex);
                    return null;
                }
            }
        }

       	/// <summary>
       	/// DataTable rejects duplicate column names, so listing one attribute twice, or naming one
       	/// ResultObjectPath, throws.
       	/// </summary>
       	private static void CreateColumnsInDataTable(DataTable dataTable,string[] columns)
		{
			foreach( string val in columns )
			{
				dataTable.Columns.Add( val );
			}
		}

		/// <summary>
		/// Replaces the characters that have meaning inside an LDAP filter value with a backslash
		/// and their two-digit hex code. For example, "Lee (HQ)" becomes "Lee \28HQ\29". A
		/// backslash itself becomes \5c so it can't be read as the start of an escape. Null comes
		/// back as null.
		/// </summary>
		private static string EscapeLdapFilterValue(string value)
		{
			if (value==null) return null;
			StringBuilder sb=new StringBuilder();
			foreach( char c in value )
			{
				switch(c)
				{
					case '\\': sb.Append("\\5c"); break;
					case '*': sb.Append("\\2a"); break;
					case '(': sb.Append("\\28"); break;
					case ')': sb.Append("\\29"); break;
					case '\0': sb.Append("\\00"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		public const string ResultObjectPathName="ResultObjectPath";

		/// <summary>
		/// Every bind in this class uses these flags: Secure binds with Windows credentials,
		/// ReadonlyServer accepts a read-only domain controller, and Sealing encrypts the traffic.
		/// </summary>
		private const AuthenticationTypes CurrentAuthenticationTypes=AuthenticationTypes.Secure|AuthenticationTypes.ReadonlyServer|AuthenticationTypes.Sealing;

		public static DataTable GetUsersForPortalWithAttrs(string[] attrs)
		{
			TraceFunctions.WriteToTrace("GetUsersForPortalWithAttrs","started");
			// The setting is placed inside mail=*{0}*, so only entries whose mail contains that
			// text pass the mail branch. For example, "sales" gives (mail=*sales*). A missing
			// setting becomes an empty string.
			string limitFullTextMail=""+Core.ExtendedConfigurationSettings.AppSettings["LimitFullTextMail"];
			DataTable result=GetObjects(GetCurrentDomain,
				String.Format("(&(&(objectCategory=person)(sn=*)(givenname=*))(|(mail=*{0}*)(homephone=*)(mobile=*)(telephoneNumber=*)(title=*)))",limitFullTextMail),
				attrs,
				SearchScope.Subtree);
			TraceFunctions.WriteToTrace("GetUsersForPortalWithAttrs","done, result.Rows.Count="+result.Rows.Count);
			return result;
		}

        public static DataTable GetUsersFromCity(string cityName)
		{
			// This uses the same person filter as the other queries (has sn and givenName, plus at
			// least one contact field or title), with the locality attribute l equal to the
			// escaped city name.
			DataTable result=GetObjects(GetCurrentDomain,
				"(&(&(l="+EscapeLdapFilterValue(cityName)+")(objectCategory=person)(sn=*)(givenname=*))(|(mail=*)(homephone=*)(mobile=*)(telephoneNumber=*)(title=*)))",
				GetProperiesToLoad,
				SearchScope.Subtree);
			return result;
		}

		public static DataTable GetUsersFromCityStartingWith(string cityName,string StartingWith)
		{
			// The user's text is escaped, but the trailing * is added unescaped, which turns the
			// sn test into a prefix match. For example, "Ko" matches sn=Ko*.
			DataTable result=
				GetObjects(GetCurrentDomain,
					"(&(&(l="+EscapeLdapFilterValue(cityName)+")(objectCategory=person)(sn="+EscapeLdapFilterValue(StartingWith)+"*)(givenname=*))(|(mail=*)(homephone=*)(mobile=*)(telephoneNumber=*)(title=*)))",
					GetProperiesToLoad,
					SearchScope.Subtree);
			return result;
		}

		public static DataTable GetUsersStartingWith(string StartingWith)
		{
			DataTable result=
				GetObjects(GetCurrentDomain,
					"(&(&(objectCategory=person)(sn="+EscapeLdapFilterValue(StartingWith)+"*)(givenname=*))(|(mail=*)(homephone=*)(mobile=*)(telephoneNumber=*)(title=*)))",
					GetProperiesToLoad,
					SearchScope.Subtree);
			return result;
		}

		public static DataTable GetUsersFromGroup(string groupDistinguishedName)
		{
			// The group is matched by its exact distinguished name as stored in each person's
			// memberOf values.
			DataTable result=GetObjects(GetCurrentDomain,
				"(&(&(memberOf="+EscapeLdapFilterValue(groupDistinguishedName)+")(objectCategory=person)(sn=*)(givenname=*))(|(mail=*)(homephone=*)(mobile=*)(telephoneNumber=*)(title=*)))",
				GetProperiesToLoad,
				SearchScope.Subtree);
			return result;
		}

        public static DataTable GetObjects(String searchRoot,String filter,String[] propertiesToLoad,SearchScope scope)
		{
			TraceFunctions.WriteToTrace("GetObjects","started");
			// The path is bound with the same authentication flags as every other entry in this
			// class.
			DataTable result=GetObjects(new DirectoryEntry(searchRoot,null,null,CurrentAuthenticationTypes),filter,propertiesToLoad,scope);
			TraceFunctions.WriteToTrace("GetObjects","done, result.Rows.Count="+result.Rows.Count);
			return result;
		}

		public static DataTable GetObjects(DirectoryEntry searchRoot,String filter,String[] propertiesToLoad,SearchScope scope)
		{
			TraceFunctions.WriteToTrace("GetObjects","started");
			// An empty filter matches any object that has an objectCategory.
			if (Functions.IsEmptyString(filter)) filter="(objectCategory=*)";
			// This check sits outside the try block, so the caller gets this exception rather than
			// an empty table.
			if (propertiesToLoad.Length==0) throw new IndexOutOfRangeException("Properties to load aren't specified.");

			DataTable result=new DataTable();
			// The path column comes first, followed by one column per attribute in the order
			// given.
			result.Columns.Add( ResultObjectPathName );
			CreateColumnsInDataTable(result,propertiesToLoad);

			try
			{
				if (searchRoot!=null)
				{
					// This forces a bind and loads the listed attributes on the root. A failed
					// bind lands in the catch block, which leaves the table empty.
					searchRoot.RefreshCache(propertiesToLoad);
					TraceFunctions.WriteToTrace("STATUS","searchRoot.Path="+searchRoot.Path);

					// The using blocks release the searcher and the result collection even when
					// reading a result throws.
					using (DirectorySearcher searcher=new DirectorySearcher(searchRoot,filter,propertiesToLoad,scope))
					using (SearchResultCollection results=searcher.FindAll())
					{
						TraceFunctions.WriteToTrace("STATUS","Results.Count="+results.Count);

						foreach( SearchResult searchResult in results )
						{
							TraceFunctions.WriteToTrace("FOUND","Result.Path="+searchResult.Path);
							DataRow nextRow=result.NewRow();
							// Each column is matched to its value by name. The path column gets
							// the result's path, and every other column gets the attribute's first
							// value through GetProperty.
							foreach( DataColumn dc in result.Columns )
								if (String.Compare(dc.ColumnName,ResultObjectPathName,false)==0)
								nextRow[dc]=searchResult.Path;
							else nextRow[dc]=GetProperty(searchResult,dc.ColumnName);

							result.Rows.Add(nextRow);
						}
					}
				}
				else
					TraceFunctions.WriteToTrace("STRANGE","searchRoot==null");
			}
			catch(Exception ex)
			{
				// Rows added before the failure stay in the table, so a partial result can come
				// back without any error reaching the caller.
				TraceFunctions.WriteToTrace("GetObjects","done");
				TraceFunctions.AddExceptionToTrace(ex);
			}
			TraceFunctions.WriteToTrace("GetObjects","done");
			return result;
		}

		/// <summary>
		/// Returns only the first value, so the other values of a multi-valued attribute are
		/// dropped. A missing attribute, a null value or a read error all give null.
		/// </summary>
		public static string GetProperty(SearchResult searchResult, string propertyName)
		{
			if (!searchResult.Properties.Contains(propertyName)) return null;
			else
			{
				try
				{
					object o=searchResult.Properties[propertyName][0];
					if (o!=null)
					{
						// Byte values that the helper reports as convertible are formatted as a
						// GUID string. Any other value, byte arrays included, falls through to
						// ToString.
						byte[] bytes=o as byte[];
						if (bytes!=null)
							if (ConvertFunctions.IsConvertibleToGuid(bytes))
								return (new Guid(bytes)).ToString();
						return o.ToString();
					}
					return null;
				}
				catch(Exception ex)
				{
					TraceFunctions.AddExceptionToTrace(ex);
					return null;
				}
			}
		}

		/// <summary>
		/// Cuts the DN from its first "DC=" to the end and returns the cn of the crossRef whose
		/// nCName equals that suffix. For example, "CN=Ann Lee,OU=Staff,DC=corp,DC=example,DC=com"
		/// searches for nCName=DC=corp,DC=example,DC=com. The match is case-sensitive, so a
		/// lowercase "dc=" returns null, as does a DN with no match.
		/// </summary>
		public static String GetLoginDomain(String distinguishedNameOfObject)
		{
			try
			{
				if (Functions.IsEmptyString(distinguishedNameOfObject) || distinguishedNameOfObject.IndexOf("DC=")==-1) return null;
				int pos=distinguishedNameOfObject.IndexOf("DC=");
				string nCName=distinguishedNameOfObject.Substring(pos,distinguishedNameOfObject.Length-pos);
				// If the partitions entry can't be bound, GetObjects gets a null root and returns
				// no rows, so this method returns null.
				DataTable objs=GetObjects(GetPartitionsInConfigurationOfRootDSE,"(&(objectClass=crossRef)(nCName="+EscapeLdapFilterValue(nCName)+"))",new String[] {"cn"},SearchScope.Subtree);
				if (objs.Rows.Count>0)
					return objs.Rows[0]["cn"] as string;
				else return null;
			}
			catch(Exception ex)
			{
				TraceFunctions.AddExceptionToTrace(ex);
				// Only an exception leads to the license group name. A DN with no match returns
				// null.
				return (new PortalBase()).License.GroupName;
			}
		}
	}
}
