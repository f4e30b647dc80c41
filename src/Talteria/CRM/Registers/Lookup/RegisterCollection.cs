/*
 * Keeps, for one kind of register, a map from country code to register info plus one optional
 * default entry. A lookup returns the entry for a country or falls back to the default. A concrete
 * collection names the interface it accepts through BaseType and builds the matching info subclass
 * in CreateRegister. AddRegister reads each type's VersionAttribute to decide whether the type
 * becomes the default or is filed under each of its country codes. Each info object creates and
 * holds one instance of its register type when it is constructed.
 */
using System;
using System.Collections;
using Talteria.CRM.Registers.Interfaces;

namespace Talteria.CRM.Registers.Lookup
{
	#region AbstractRegisterCollection
	
	public abstract class AbstractRegisterCollection
	{
		/// <summary>
		/// Keyed by country code with one entry per code, and filled only by AddRegister.
		/// </summary>
		protected SortedList Collection = new SortedList();
		/// <summary>
		/// Holds at most one entry, because a second default type makes AddRegister throw.
		/// </summary>
		protected AbstractRegisterInfo DefaultRegister = null;

		public abstract System.Type BaseType
		{
			get;
		}

		public abstract AbstractRegisterInfo CreateRegister(System.Type type, int version, string userFriendlyName);
		
		public void AddRegister(System.Type register)
		{
			// Every type passed in must carry a VersionAttribute, or the [0] index throws.
			VersionAttribute attribute = (VersionAttribute)(register.GetCustomAttributes(typeof(VersionAttribute), false)[0]);

			if(attribute.IsDefault)
			{
				if(DefaultRegister != null)
					throw new ApplicationException(String.Format("Cannot set {0}, default register already set to {1}.",
						register.FullName, DefaultRegister.TypeFullName));

				DefaultRegister = this.CreateRegister(register, attribute.Version, attribute.UserFriendlyName);
			}
			else
				foreach(string countryCode in attribute.CountryCodes)
				{
					if(Collection.ContainsKey(countryCode))
						throw new ApplicationException(
							String.Format("Failed to add register {0} into collection. Register of type {1} already registred for country {2}",
							register.FullName, ((AbstractRegisterInfo)Collection[countryCode]).TypeFullName, countryCode));

					// CreateRegister runs once per country code, so a type listed for three
					// countries yields three info objects, each with its own register instance.
					Collection.Add(countryCode, 
						this.CreateRegister(register, attribute.Version, attribute.UserFriendlyName));
				}
		}

		public AbstractRegisterInfo GetRegisterInfo(string countryISOCode3)
		{
			// SortedList rejects a null key, so a null code throws here instead of reaching the
			// default. An unknown code returns the default, which may itself be null.
			if(Collection.ContainsKey(countryISOCode3)) 
				return (AbstractRegisterInfo)Collection[countryISOCode3]; 
			else 
				return DefaultRegister;
		}

		public AbstractRegisterInfo GetRegisterInfo(string typeFullName, int version)
		{
			// Per-country entries are searched first, in key order, and the first match wins; the
			// default is checked only after them.
			foreach(AbstractRegisterInfo info in Collection.Values)
				if(info.TypeFullName == typeFullName && info.Version == version) return info;

			if(DefaultRegister != null && DefaultRegister.TypeFullName == typeFullName && DefaultRegister.Version == version)
				return DefaultRegister;
			
			return null;
		}
	}
	#endregion

	#region AbstractRegisterInfo
	
	public class AbstractRegisterInfo
	{
		private System.Type		m_Type			= null;
		private int				m_Version		= 0;
		private string			m_UserFriendlyName = null;
		protected object		m_Register		= null;

		public string TypeFullName
		{
			get	{ return m_Type.FullName; }
		}

		public int Version
		{
			get { return m_Version; }
		}

		public string UserFriendlyName
		{
			get { return m_UserFriendlyName; }
		}

		/// <summary>
		/// Subclass constructors set this value, so it is null in a bare AbstractRegisterInfo.
		/// </summary>
		public object Instance
		{
			get { return m_Register; }
		}

		public AbstractRegisterInfo(System.Type type, int version, string userFriendlyName)
		{
			m_Type = type;
			m_Version = version;
			m_UserFriendlyName = userFriendlyName;
		}		
	}
	#endregion

	#region MapRegisterCollection
	public class MapRegisterCollection : AbstractRegisterCollection
	{
		#region AbstractRegisterCollection implementation

		public override Type BaseType
		{
			get {return typeof(IMapRegister);}
		}

		public override AbstractRegisterInfo CreateRegister(Type type, int version, string userFriendlyName)
		{
			return new MapRegisterInfo(type, version, userFriendlyName);
		}
		#endregion

		/// <summary>
		/// Does the same lookup as GetRegisterInfo(string), cast to the map info type.
		/// </summary>
		public MapRegisterInfo this[string countryISOCode3]
		{
			get	{ if(Collection.ContainsKey(countryISOCode3)) return (MapRegisterInfo)Collection[countryISOCode3]; else return (MapRegisterInfo)DefaultRegister; }
		}
	}
	#endregion

	#region MapRegisterInfo
	public class MapRegisterInfo : AbstractRegisterInfo
	{
		public MapRegisterInfo(System.Type type, int version, string userFriendlyName)
			: base(type, version, userFriendlyName)
		{
			// The type needs a public parameterless constructor and must implement IMapRegister.
			// Without the constructor, GetConstructor returns null and this line throws.
			m_Register = (IMapRegister)(type.GetConstructor(System.Type.EmptyTypes).Invoke(null));
		}
		
		public IMapRegister Register
		{
			get { return (IMapRegister)m_Register; }
			set { m_Register = value; }
		}
	}
	
	#endregion
}
