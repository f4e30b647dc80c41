using System;
using System.Data;

namespace Dependencies.Entities
{
	/// <summary>
	/// A firm of the dependencies browser, as the web service hands it to the page.
	/// </summary>
	public class Firm
	{
		public string Id;
		public string Name;
		public string ICO;
		public string City;
		public string Phone;

		public Firm()
		{
		}

		public Firm(DataRow row)
		{
			Id = row["Id"].ToString();
			Name = row["Name"].ToString();
			ICO = row["ICO"].ToString();
			City = row["City"].ToString();
			Phone = row["Phone"].ToString();
		}
	}

	/// <summary>
	/// A person of the dependencies browser.
	/// </summary>
	public class Person
	{
		public string Id;
		public string Name;
		public string FirmName;
		public string Phone;
		public string Email;

		public Person()
		{
		}

		public Person(DataRow row)
		{
			Id = row["Id"].ToString();
			Name = row["Name"].ToString();
			FirmName = row["FirmName"].ToString();
			Phone = row["Phone"].ToString();
			Email = row["Email"].ToString();
		}
	}

	/// <summary>
	/// An activity of the dependencies browser.
	/// </summary>
	public class Activity
	{
		public int Id;
		public string Text;
		public string Date;
		public string TypeName;
		public string CustomerName;

		public Activity()
		{
		}

		public Activity(DataRow row)
		{
			Id = Convert.ToInt32(row["Id"]);
			Text = row["Text"].ToString();
			Date = row["Date"] == DBNull.Value ? "" : Convert.ToDateTime(row["Date"]).ToShortDateString();
			TypeName = row["TypeName"].ToString();
			CustomerName = row["CustomerName"].ToString();
		}
	}

	/// <summary>
	/// A business opportunity of the dependencies browser.
	/// </summary>
	public class BusinessOpportunity
	{
		public int Id;
		public string Name;
		public string PhaseName;
		public decimal ExpectedReceipts;
		public string CustomerName;

		public BusinessOpportunity()
		{
		}

		public BusinessOpportunity(DataRow row)
		{
			Id = Convert.ToInt32(row["Id"]);
			Name = row["Name"].ToString();
			PhaseName = row["PhaseName"].ToString();
			ExpectedReceipts = Convert.ToDecimal(row["ExpectedReceipts"]);
			CustomerName = row["CustomerName"].ToString();
		}
	}
}
