/*
 * Carries the remarks and contact details for a report as separate string properties. Callers can
 * read or replace each property independently. Each setter stores its value exactly as given, with
 * no checks or trimming.
 */
using System.Windows.Forms;
using System.Data.SQLite;

namespace Gizmox.SoldeLia.Migration.Common
{
	internal class DOMDatabaseReportDetails
	{
		/// <summary>
		/// Every backing field here starts as null, and reads back as null until its setter is
		/// called.
		/// </summary>
		private string mstrRemarks;

		public string Remarks
		{
			get { return mstrRemarks; }
			set { mstrRemarks = value; }
		}

		private string mstrTelephone;

		public string Telephone
		{
			get { return mstrTelephone; }
			set { mstrTelephone = value; }
		}

		private string mstrPosition;

		public string Position
		{
			get { return mstrPosition; }
			set { mstrPosition = value; }
		}

		private string mstrCountry;

		public string Country
		{
			get { return mstrCountry; }
			set { mstrCountry = value; }
		}

		/// <summary>
		/// Kept as one string, with no parsing or splitting here.
		/// </summary>
		private string mstrApplicationTypes;

		public string ApplicationTypes
		{
			get { return mstrApplicationTypes; }
			set { mstrApplicationTypes = value; }
		}

		private string mstrCompany;

		public string Company
		{
			get { return mstrCompany; }
			set { mstrCompany = value; }
		}

		private string mstrEmail;

		public string Email
		{
			get { return mstrEmail; }
			set { mstrEmail = value; }
		}

		private string mstrFullName;

		public string FullName
		{
			get { return mstrFullName; }
			set { mstrFullName = value; }
		}
	}
}
