using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Talteria.CRM.Permission.Entities;
using Talteria.CRM.Permission.Services;

namespace TALTERIA.CRM.Coral.Components.UserControls
{
	/// <summary>
	/// The department tree with a read and a write box per department. A bit mask holds the
	/// ticked departments: bit (IdDepartment - 1) stands for the department.
	/// </summary>
	public class DepartmentChooser : UserControl
	{
		protected Table TableDepartments;
		private bool _ReadOnly = false;

		public long BitMaskForRead
		{
			set { Tick("R", value); }
		}

		public long BitMaskForWrite
		{
			set { Tick("W", value); }
		}

		public bool ReadOnly
		{
			get { return _ReadOnly; }
			set
			{
				_ReadOnly = value;
				foreach (Department department in DepartmentTree.DepartmentTreeInstance.Departments)
				{
					Box("R", department).Enabled = !value;
					Box("W", department).Enabled = !value;
				}
			}
		}

		public long GetNewBitMaskForRead()
		{
			return Ticked("R");
		}

		public long GetNewBitMaskForWrite()
		{
			return Ticked("W");
		}

		private static long Bit(Department department)
		{
			return 1L << (department.IdDepartment - 1);
		}

		private CheckBox Box(string kind, Department department)
		{
			return (CheckBox)TableDepartments.FindControl(kind + department.IdDepartment);
		}

		/// <summary>
		/// The stored rights are shown on the first visit; a postback keeps the posted ticks.
		/// </summary>
		private void Tick(string kind, long bitMask)
		{
			if (Page.IsPostBack)
				return;
			foreach (Department department in DepartmentTree.DepartmentTreeInstance.Departments)
				Box(kind, department).Checked = (bitMask & Bit(department)) != 0;
		}

		private long Ticked(string kind)
		{
			long bitMask = 0;
			foreach (Department department in DepartmentTree.DepartmentTreeInstance.Departments)
				if (Box(kind, department).Checked)
					bitMask |= Bit(department);
			return bitMask;
		}

		/// <summary>
		/// One row per department, children under their parent, indented.
		/// </summary>
		private void AddRows(Department parent, int depth)
		{
			foreach (Department department in DepartmentTree.DepartmentTreeInstance.Departments)
			{
				if (parent == null ? !department.IdParent.IsNull : department.IdParent.IsNull || department.IdParent.ToInt() != parent.IdDepartment)
					continue;
				TableRow row = new TableRow();
				TableCell name = new TableCell();
				name.Style["padding-left"] = (depth * 16) + "px";
				name.Text = Server.HtmlEncode(department.Name);
				row.Cells.Add(name);
				foreach (string kind in new string[] {"R", "W"})
				{
					TableCell cell = new TableCell();
					CheckBox box = new CheckBox();
					box.ID = kind + department.IdDepartment;
					cell.Controls.Add(box);
					row.Cells.Add(cell);
				}
				TableDepartments.Rows.Add(row);
				AddRows(department, depth + 1);
			}
		}

		protected override void OnInit(EventArgs e)
		{
			AddRows(null, 0);
			base.OnInit(e);
		}
	}
}
