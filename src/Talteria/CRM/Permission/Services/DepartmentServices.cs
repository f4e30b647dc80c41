/*
 * Wraps the department stored procedures. Each public method builds a stored-procedure command
 * through Command, then either turns the result rows into Department objects through Read or runs
 * it through Execute for a single value. DepartmentTree keeps one application-wide array of all
 * departments, loaded on the first read of Departments and replaced by ReloadTree. The write
 * methods here do not touch that array, so code that changes the tree calls ReloadTree itself.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Ixleria.Torlafen.Activities.Shared;
using Talteria.CRM.Permission.Entities;
using ASPNetPortal;

namespace Talteria.CRM.Permission.Services
{
	/// <summary>
	/// Reads and writes the departments of the department tree.
	/// </summary>
	public class DepartmentServices
	{
		private static SqlCommand Command(string procedure)
		{
			// Execute opens and closes this connection around each call, while Read leaves that to
			// the data adapter.
			SqlCommand command = new SqlCommand(procedure, Connections.Portal);
			command.CommandType = CommandType.StoredProcedure;
			return command;
		}

		private static Department[] Read(SqlCommand command)
		{
			DataTable table = new DataTable();
			// Fill opens the connection when it is closed and closes it again afterwards.
			new SqlDataAdapter(command).Fill(table);
			ArrayList departments = new ArrayList();
			foreach (DataRow row in table.Rows)
			{
				Department department = new Department();
				department.IdDepartment = Convert.ToInt32(row["IdDepartment"]);
				// A NULL parent keeps the default NullableInt.Null, which marks a root department.
				if (!row.IsNull("IdParent"))
					department.IdParent = new NullableInt(Convert.ToInt32(row["IdParent"]));
				department.Name = row["Name"].ToString();
				departments.Add(department);
			}
			// No rows give an empty array, not null.
			return (Department[])departments.ToArray(typeof(Department));
		}

		private static object Execute(SqlCommand command)
		{
			command.Connection.Open();
			try
			{
				// Only the first column of the first row is returned: the new id for
				// CreateDepartment, the flag for IsDeletable. No rows give null, which Convert
				// turns into 0 or false.
				return command.ExecuteScalar();
			}
			finally
			{
				command.Connection.Close();
			}
		}

		/// <summary>
		/// All departments, each parent before its children.
		/// </summary>
		public static Department[] GetAllDepartmentsForTree()
		{
			return Read(Command("proc_PERM_GetAllDepartments"));
		}

		/// <summary>
		/// The department, or null when there is none of this id.
		/// </summary>
		public static Department GetDepartmentById(int idDepartment)
		{
			SqlCommand command = Command("proc_PERM_GetDepartmentById");
			command.Parameters.Add(new SqlParameter("@IdDepartment", idDepartment));
			Department[] departments = Read(command);
			// Only the first row is used if the procedure returns several.
			return departments.Length > 0 ? departments[0] : null;
		}

		/// <summary>
		/// Stores a new department and returns its id.
		/// </summary>
		public static int CreateDepartment(Department department)
		{
			SqlCommand command = Command("proc_PERM_CreateDepartment");
			// The cast to object gives both branches one type, and a null parent reaches the
			// procedure as SQL NULL.
			command.Parameters.Add(new SqlParameter("@IdParent", department.IdParent.IsNull ? (object)DBNull.Value : department.IdParent.ToInt()));
			command.Parameters.Add(new SqlParameter("@Name", department.Name));
			return Convert.ToInt32(Execute(command));
		}

		public static void UdpateDepartment(Department department)
		{
			SqlCommand command = Command("proc_PERM_UpdateDepartment");
			command.Parameters.Add(new SqlParameter("@IdDepartment", department.IdDepartment));
			command.Parameters.Add(new SqlParameter("@IdParent", department.IdParent.IsNull ? (object)DBNull.Value : department.IdParent.ToInt()));
			command.Parameters.Add(new SqlParameter("@Name", department.Name));
			Execute(command);
		}

		public static void DeleteDepartmentById(int idDepartment)
		{
			SqlCommand command = Command("proc_PERM_DeleteDepartment");
			command.Parameters.Add(new SqlParameter("@IdDepartment", idDepartment));
			Execute(command);
		}

		/// <summary>
		/// A department may be deleted when no department is under it.
		/// </summary>
		public static bool IsDeletable(int idDepartment)
		{
			SqlCommand command = Command("proc_PERM_IsDepartmentDeletable");
			command.Parameters.Add(new SqlParameter("@IdDepartment", idDepartment));
			return Convert.ToBoolean(Execute(command));
		}
	}

	/// <summary>
	/// The department tree held for the whole application; reloaded after the tree is changed.
	/// </summary>
	public class DepartmentTree
	{
		public static readonly DepartmentTree DepartmentTreeInstance = new DepartmentTree();

		/// <summary>
		/// Stays null until Departments is first read.
		/// </summary>
		private Department[] departments = null;

		public Department[] Departments
		{
			get
			{
				if (departments == null)
					ReloadTree();
				return departments;
			}
		}

		public void ReloadTree()
		{
			// Only the field is replaced, so arrays handed out earlier keep the old departments.
			departments = DepartmentServices.GetAllDepartmentsForTree();
		}
	}
}
