using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.Business
{
	/// <summary>
	/// Rules for persons.
	/// </summary>
	public class Persons
	{
		public enum CompositionType
		{
			LastNameFirstName,
			FirstNameLastName
		}

		/// <summary>
		/// The person's name with titles, e.g. "Novák Jan, Ing." or "Ing. Jan Novák"; empty parts are left out.
		/// </summary>
		public static string ComposeName(IBasicPerson person, CompositionType compositionType)
		{
			string name;
			if (compositionType == CompositionType.LastNameFirstName)
				name = Join(person.LastName, person.FirstName, " ");
			else
				name = Join(Join(person.TitleBefore, person.FirstName, " "), person.LastName, " ");
			if (compositionType == CompositionType.LastNameFirstName)
				name = Join(name, person.TitleBefore, ", ");
			return Join(name, person.TitleAfter, ", ");
		}

		private static string Join(string first, string second, string separator)
		{
			if (first == null || first.Length == 0)
				return second == null ? "" : second;
			if (second == null || second.Length == 0)
				return first;
			return first + separator + second;
		}
	}

	/// <summary>
	/// A title (or salutation) and its id.
	/// </summary>
	public class TitleWithId : IOptionValues
	{
		protected string title;
		protected NullableGuid id;

		public TitleWithId(string title, NullableGuid id)
		{
			this.title = title;
			this.id = id;
		}

		public string Title
		{
			get { return title; }
		}

		public NullableGuid Id
		{
			get { return id; }
		}

		public string val
		{
			get { return id == null ? null : id.ToString(); }
		}

		public string text
		{
			get { return title; }
		}
	}

	/// <summary>
	/// A value and its text for list boxes.
	/// </summary>
	public interface IOptionValues
	{
		string val { get; }
		string text { get; }
	}
}
