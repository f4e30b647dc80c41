/*
 * Holds one SepProjekt record as a serializable EditableObject: Vytvoreno, Vytvoril, Cerpano, a
 * ZakazkaID that only constructors set, and two lists of related history objects. The lists are
 * created with the object and exposed without setters, so every caller reads and adds to the same
 * ArrayList instances.
 */
using System;
using Ojb.Net.Framework.Cache;
using Ojb.Net.Framework.Po;
using Ojb.Net.Facade.Env;
using Ojb.Net.Facade.Exceptions;
using Ojb.Net.Facade.Persist;
using Ojb.Net.Facade.NullableTypes;
using System.Collections;
using Ojb.Net.Facade.Po;
 
namespace Dorledex.SepNg2
{
	[Serializable]
	public class SepProjekt : EditableObject, ISepProjekt, IEditable, ICreatable, IDeletable, IPersistable
	{
		private DateTime _vytvoreno;
		private string _vytvoril;
		private decimal _cerpano;
		/// <summary>
		/// Created inline, so neither list is null whichever constructor runs.
		/// </summary>
		private IList _allSepEtapahistorieInSepProjekt = new ArrayList();
		private IList _allSepProjekthistorieInSepProjekt = new ArrayList();
		private int _zakazkaId;

		/// <summary>
		/// Takes zakazkaId before cerpano and forwards them with the order swapped, so (1, t, "x",
		/// 7, 2.5m) gives ZakazkaID 7 and Cerpano 2.5. Two int expressions in the last two places
		/// match both overloads equally and do not compile, so one of them must be decimal.
		/// </summary>
		public SepProjekt(int primaryKey, DateTime vytvoreno, string vytvoril, int zakazkaId, decimal cerpano) 
			: this(primaryKey, vytvoreno, vytvoril, cerpano, zakazkaId)
		{}

		public SepProjekt(int primaryKey, DateTime vytvoreno, string vytvoril, decimal cerpano, int zakazkaId) : base(primaryKey)
		{
			_vytvoreno = vytvoreno;
			_vytvoril = vytvoril;
			_cerpano = cerpano;
			_zakazkaId = zakazkaId;
		}
		/// <summary>
		/// Same as the constructor above, but Cerpano stays 0.
		/// </summary>
		public SepProjekt(int primaryKey, DateTime vytvoreno, string vytvoril, int zakazkaId) : base(primaryKey)
		{
			_vytvoreno = vytvoreno;
			_vytvoril = vytvoril;
			_zakazkaId = zakazkaId;
		}
		/// <summary>
		/// Calls base() without a key; ZakazkaID and Cerpano stay 0.
		/// </summary>
		public SepProjekt(DateTime vytvoreno, string vytvoril) : base()
		{
			_vytvoreno = vytvoreno;
			_vytvoril = vytvoril;
		}
		
		[MutatorAttribute()]  
		public virtual DateTime Vytvoreno
		{
			get { return _vytvoreno; }
			set { _vytvoreno = value; }
		}

		[MutatorAttribute()]  
		public virtual string Vytvoril
		{
			get { return _vytvoril; }
			set { _vytvoril = value; }
		}

		[MutatorAttribute()]  
		public virtual decimal Cerpano
		{
			get { return _cerpano; }
			set { _cerpano = value; }
		}

		[MutatorAttribute()]
		public virtual int ZakazkaID
		{
			// Has only a getter despite MutatorAttribute, so ZakazkaID can be set only through a
			// constructor.
			get { return _zakazkaId; }
		}

		[MutatorAttribute()]
		public IList AllSepEtapahistorieInSepProjekt
		{
			get { return _allSepEtapahistorieInSepProjekt; }
		}

		[MutatorAttribute()]
		public IList AllSepProjekthistorieInSepProjekt
		{
			get { return _allSepProjekthistorieInSepProjekt; }
		}
		
	}
}
