/*
 * Provides one shared lookup service whose register types come from an assembly stored in a
 * database. The first read of Instance fetches the assembly and symbol bytes through Utility and
 * loads them. It then sorts every type implementing a register interface into the collection for
 * that interface, and the indexer returns a collection by RegisterType. Dispose and Update drop
 * the shared instance so the next read of Instance reloads from the database; Update stores new
 * bytes first.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Data.SqlClient;
using System.Data;
using Talteria.CRM.Registers.Interfaces;

namespace Talteria.CRM.Registers.Lookup
{
	#region Service
	public class Service
	{
		static private object m_SyncRoot = new object();
		static private Service m_Instance = null;

		private SortedList m_Registers;

		static public Service Instance
		{
			get
			{
				if(m_Instance == null)
				{
					lock(m_SyncRoot)
					{
						// Re-checked under the lock so that two threads which both saw null build
						// the service only once.
						if(m_Instance != null) return m_Instance;
						byte[] rawAssembly	= Utility.GetAssembly("Registers.dll");
						byte[] rawSymbols	= Utility.GetAssembly("Registers.pdb");

						// If either blob is missing, the instance stays null and Instance returns
						// null, and each later read tries the database again.
						if(rawAssembly != null && rawSymbols != null)
							m_Instance = new Service(rawAssembly, rawSymbols);
					}
				}
				return m_Instance;
			}
		}

		static public void Dispose()
		{
			Service instance;

			lock(m_SyncRoot)
			{
				instance = m_Instance;
				m_Instance = null;
				// Release empties the dropped instance, so callers still holding it fail on its
				// indexer instead of using old registers.
				if(instance != null) instance.Release();
			}
		}

		static private void AddAssembly(byte[] rawData, string codeName)
		{
			string connString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];

			using(SqlConnection conn = new SqlConnection(connString))
			{
				conn.Open();
				SqlCommand com = new SqlCommand("AddAssembly", conn);
				com.CommandType = CommandType.StoredProcedure;
				com.Parameters.Add("@AssemblyId",	SqlDbType.NVarChar,	200).Value = codeName;
				com.Parameters.Add("@Content",		SqlDbType.Image).Value = rawData;
				com.ExecuteNonQuery();
				conn.Close();
			}
		}

		static public Exception Update(byte[] rawAssembly, byte[] rawSymbolStore)
		{
			try
			{
				Service instance;

				lock(m_SyncRoot)
				{
					instance = m_Instance;
					m_Instance = null;
					// The old instance is released before the new bytes are written. If writing
					// fails, the shared instance stays null and the next read of Instance loads
					// whatever the database then holds.
					if(instance != null) instance.Release();

					Service.AddAssembly(rawAssembly, "Registers.dll");
					Service.AddAssembly(rawSymbolStore, "Registers.pdb");
				}
			}
			catch(Exception ex)
			{
				// Failures are returned instead of thrown, and null means both blobs were stored.
				return ex;
			}

			return null;
		}

		private void Release()
		{
			m_Registers = null;
		}

		public AbstractRegisterCollection this[RegisterType type]
		{
			get { return (AbstractRegisterCollection)m_Registers[type]; }
		}

		private byte[] LoadFile(string path)
		{
			FileInfo file = new System.IO.FileInfo(path);

			byte[] assembly;
			using(FileStream reader = file.OpenRead())
			{
				assembly = new byte[reader.Length];
				reader.Read(assembly, 0, (int)reader.Length);
				reader.Close();
			}
			return assembly;
		}

		private Service(byte[] rawAssembly, byte[] rawSymbolStore)
		{			
			Assembly assembly = Assembly.Load(rawAssembly, rawSymbolStore);

			m_Registers = new SortedList();
			m_Registers.Add(RegisterType.Map,				new MapRegisterCollection());
			m_Registers.Add(RegisterType.SubjectDataId,		new SubjectDataIdRegisterCollection());
			m_Registers.Add(RegisterType.SubjectDataName,	new SubjectDataNameRegisterCollection());
			m_Registers.Add(RegisterType.SubjectViewId,		new SubjectViewIdRegisterCollection());
			m_Registers.Add(RegisterType.SubjectViewName,	new SubjectViewNameRegisterCollection());

			foreach(Type type in assembly.GetTypes())
			{
				foreach(Type interfaceType in type.GetInterfaces())
				{
					// Each collection has a different BaseType, so at most one matches an
					// interface. The break only ends this inner search, so a type with two
					// register interfaces is added to both collections.
					foreach(AbstractRegisterCollection collection in m_Registers.Values)
						if(collection.BaseType == interfaceType)
						{
							collection.AddRegister(type);
							break;
						}
				}
			}
		}
	}
	#endregion
}
