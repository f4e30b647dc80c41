/*
 * Binds the generic register collection to ISubjectViewNameRegister, so that
 * AbstractRegisterCollection accepts only types implementing that interface. Each accepted type is
 * wrapped in an info object that creates and holds one instance of it.
 */
using System;
using Talteria.CRM.Registers.Interfaces;

namespace Talteria.CRM.Registers.Lookup
{
	#region SubjectViewNameRegisterCollection

	public class SubjectViewNameRegisterCollection : AbstractRegisterCollection
	{
		#region AbstractRegisterCollection implementation

		public override Type BaseType
		{
			get {return typeof(ISubjectViewNameRegister);}
		}
		
		public override AbstractRegisterInfo CreateRegister(Type type, int version, string userFriendlyName)
		{
			return new SubjectViewNameRegisterInfo(type, version, userFriendlyName);
		}
		#endregion

		/// <summary>
		/// Falls back to the default entry for an unknown code, and returns null when no default
		/// was registered.
		/// </summary>
		public SubjectViewNameRegisterInfo this[string countryISOCode3]
		{
			get	{ if(Collection.ContainsKey(countryISOCode3)) return (SubjectViewNameRegisterInfo)Collection[countryISOCode3]; else return (SubjectViewNameRegisterInfo)DefaultRegister; }
		}
	}
	#endregion

	#region SubjectViewNameRegisterInfo

	public class SubjectViewNameRegisterInfo : AbstractRegisterInfo
	{
		public SubjectViewNameRegisterInfo(System.Type type, int version, string userFriendlyName)
			: base(type, version, userFriendlyName)
		{
			// The type must have a public parameterless constructor and implement the interface,
			// or construction throws.
			m_Register = (ISubjectViewNameRegister)(type.GetConstructor(Type.EmptyTypes).Invoke(null));
		}
		
		public ISubjectViewNameRegister Register
		{
			get { return (ISubjectViewNameRegister)m_Register; }
			// Replacing the instance also changes what Instance returns, since both read
			// m_Register.
			set { m_Register = value; }
		}
	}
	#endregion
}
