using System;
using Ixleria.Torlafen.Activities.Shared;

namespace Talteria.CRM.Permission.Entities
{
	/// <summary>
	/// A department of the firm's department tree (a root department has no parent).
	/// </summary>
	public class Department
	{
		public int IdDepartment = -1;
		public NullableInt IdParent = NullableInt.Null;
		public string Name = "";
	}
}
