/*
 * Binds the generic register collection to ISubjectDataIdRegister, so that
 * AbstractRegisterCollection accepts only types implementing that interface. Each accepted type is
 * wrapped in an info object that creates and holds one instance of it.
 */
using System;
using Talteria.CRM.Registers.Interfaces;

namespace Talteria.CRM.Registers.Lookup
{
	#region SubjectDataIdRegisterCollection

	public class SubjectDataIdRegisterCollection : AbstractRegisterCollection
	{
		#region AbstractRegisterCollection implementation

		public override Type BaseType
		{
			get {return typeof(ISubjectDataIdRegister);}
		}
		
		public override AbstractRegisterInfo CreateRegister(Type type, int version, string userFriendlyName)
		{
			return new SubjectDataIdRegisterInfo(type, version, userFriendlyName);
		}
		#endregion

		/// <summary>
		/// Falls back to the default entry for an unknown code, and returns null when no default
		/// was registered.
		/// </summary>
		public SubjectDataIdRegisterInfo this[string countryISOCode3]
		{
			get	{ if(Collection.ContainsKey(countryISOCode3)) return (SubjectDataIdRegisterInfo)Collection[countryISOCode3]; else return (SubjectDataIdRegisterInfo)DefaultRegister; }
		}
	}
	#endregion

	#region SubjectDataIdRegisterInfo

	public class SubjectDataIdRegisterInfo : AbstractRegisterInfo
	{
		public SubjectDataIdRegisterInfo(System.Type type, int version, string userFriendlyName)
			: base(type, version, userFriendlyName)
		{
			// The type must have a public parameterless constructor and implement the interface,
			// or construction throws.
			m_Register = (ISubjectDataIdRegister)(type.GetConstructor(Type.EmptyTypes).Invoke(null));
		}
		
		public ISubjectDataIdRegister Register
		{
			get { return (ISubjectDataIdRegister)m_Register; }
			// Replacing the instance also changes what Instance returns, since both read
			// m_Register.
			set { m_Register = value; }
		}
	}
	#endregion
}
