/*
 * Holds a registered subject's identifying data (registration number, tax number, full name and
 * founding date), each exposed as a plain get/set property over a protected field.
 */
using NullableTypes;
using Talteria.SubjectsRegisterClient.Abstract;

namespace Talteria.SubjectsRegisterClient.Infos
{
    public class Header : AbstractInfo
    {
        protected string m_RegistrationNumber;
        protected string m_TaxNumber;
        protected string m_Name;
        /// <summary>
        /// NullableDateTime lets the founding date be absent.
        /// </summary>
        protected NullableDateTime m_DateOfEstabilishment;

        /// <summary>
        /// Internal, so only code in this assembly can create a Header; its string fields start as
        /// null.
        /// </summary>
        internal Header()
        {
        }

        /// <summary>
        /// Registrační číslo
        /// </summary>
        public string RegistrationNumber { get { return m_RegistrationNumber; } set { m_RegistrationNumber = value; } }
        /// <summary>
        /// Tax number, stored and returned as given, without any checks.
        /// </summary>
        public string TaxNumber { get { return m_TaxNumber; } set { m_TaxNumber = value; } }
        /// <summary>
        /// Plný název společnosti
        /// </summary>
        public string Name { get { return m_Name; } set { m_Name = value; } }
        /// <summary>
        /// Datum založení
        /// </summary>
        public NullableDateTime DateOfEstabilishment { get { return m_DateOfEstabilishment; } set { m_DateOfEstabilishment = value; } }
    }
}
