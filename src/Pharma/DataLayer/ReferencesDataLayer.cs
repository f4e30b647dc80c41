/*
 * Calls the stored procedures for contact references: listing a contact's references and the
 * active reference types, loading, saving and deleting one reference, and asking the database
 * whether a save is allowed. Each method gets its own connection from Connections.Portal inside a
 * using block, so it is disposed on return or on an exception. Each binds a SqlDataAdapter's
 * SelectCommand to one procedure. Reads go through Fill, which opens and closes the connection
 * itself; the write and check methods call Open first because ExecuteNonQuery needs an open
 * connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Support;
using Pharma.Entities;

namespace Pharma.DataLayer
{
	/// <summary>
	/// Summary description for ReferencesDataLayer.
	/// </summary>
	public class ReferencesDataLayer
	{
		public ReferencesDataLayer() { }

		/// <summary>
		/// Returns the first table from proc_PHARMA_GetReferencesForContact for the contact. A
		/// procedure that returns no result set makes Tables[0] throw.
		/// </summary>
		public static DataTable GetReferencesForCustomer(Guid idContact)
		{
			using (SqlConnection conn = Connections.Portal)
			{
				SqlDataAdapter da = new SqlDataAdapter("proc_PHARMA_GetReferencesForContact", conn);
				da.SelectCommand.CommandType = CommandType.StoredProcedure;
				
				SqlParameter idParameter = new SqlParameter("@Id_Contact", SqlDbType.UniqueIdentifier);
				idParameter.Value = idContact;
				da.SelectCommand.Parameters.Add(idParameter);

				DataSet ds = new DataSet();
				da.Fill(ds);
				return ds.Tables[0];
			}
		}

		/// <summary>
		/// Takes no parameters and returns the first table, holding whatever reference types the
		/// procedure selects.
		/// </summary>
		public static DataTable GetActiveReferenceTypes()
		{
			using (SqlConnection conn = Connections.Portal)
			{
				SqlDataAdapter da = new SqlDataAdapter("proc_PHARMA_GetActiveReferenceTypes", conn);
				da.SelectCommand.CommandType = CommandType.StoredProcedure;
				
				DataSet ds = new DataSet();
				da.Fill(ds);
				return ds.Tables[0];
			}
		}

		/// <summary>
		/// Returns null rather than throwing when the procedure yields no table or an empty one;
		/// otherwise returns the first row.
		/// </summary>
		public static DataRow GetReferenceByID(int idReference)
		{
			using (SqlConnection conn = Connections.Portal)
			{
				SqlDataAdapter da = new SqlDataAdapter("proc_PHARMA_GetReferenceByID", conn);
				da.SelectCommand.CommandType = CommandType.StoredProcedure;

				SqlParameter idReferenceParameter = new SqlParameter("@Id_Reference", SqlDbType.Int);
				idReferenceParameter.Value = idReference;
				da.SelectCommand.Parameters.Add(idReferenceParameter);

				DataRow dr = null;
				
				DataSet ds = new DataSet();
				da.Fill(ds);

				if(ds.Tables.Count>0 && ds.Tables[0].Rows.Count>0)
					dr = ds.Tables[0].Rows[0];
				
				return dr;
			}
		}

		/// <summary>
		/// Sends the reference to proc_PHARMA_SaveReference. The id, both contact ids, the type and
		/// CreatedBy are always sent. The modified and deleted audit fields are sent only when set,
		/// so an unset field is left out of the call rather than passed as DBNull.
		/// </summary>
		public static void SaveReference(Reference reference)
		{
			using (SqlConnection conn = Connections.Portal)
			{
				SqlDataAdapter da = new SqlDataAdapter("proc_PHARMA_SaveReference", conn);
				da.SelectCommand.CommandType = CommandType.StoredProcedure;
				
				SqlParameter idReferenceParameter = new SqlParameter("@Id_Reference", SqlDbType.Int);
				idReferenceParameter.Value = reference.Id_Reference;
				da.SelectCommand.Parameters.Add(idReferenceParameter);

				SqlParameter forContactIdParameter = new SqlParameter("@ForContactId", SqlDbType.UniqueIdentifier);
				forContactIdParameter.Value = reference.ForContactId;
				da.SelectCommand.Parameters.Add(forContactIdParameter);

				SqlParameter fromContactIdParameter = new SqlParameter("@FromContactId", SqlDbType.UniqueIdentifier);
				fromContactIdParameter.Value = reference.FromContactId.ToGuid();
				da.SelectCommand.Parameters.Add(fromContactIdParameter);

				SqlParameter referenceTypeIdParameter = new SqlParameter("@Id_ReferenceType", SqlDbType.Int);
				referenceTypeIdParameter.Value = reference.Id_ReferenceType;
				da.SelectCommand.Parameters.Add(referenceTypeIdParameter);

				SqlParameter createdByParameter = new SqlParameter("@CreatedBy", SqlDbType.Int);
				createdByParameter.Value = reference.CreatedBy;
				da.SelectCommand.Parameters.Add(createdByParameter);

				if(!reference.ModifiedBy.IsNull)
				{
					SqlParameter modifiedByParameter = new SqlParameter("@ModifiedBy", SqlDbType.Int);
					modifiedByParameter.Value = reference.ModifiedBy.ToInt();
					da.SelectCommand.Parameters.Add(modifiedByParameter);
				}

				if(!reference.ModifiedDate.IsNull)
				{
					SqlParameter modifiedDateParameter = new SqlParameter("@ModifiedDate", SqlDbType.DateTime);
					modifiedDateParameter.Value = reference.ModifiedDate.GetDateTime;
					da.SelectCommand.Parameters.Add(modifiedDateParameter);
				}

				if(!reference.DeletedBy.IsNull)
				{
					SqlParameter deletedByParameter = new SqlParameter("@DeletedBy", SqlDbType.Int);
					deletedByParameter.Value = reference.DeletedBy.ToInt();
					da.SelectCommand.Parameters.Add(deletedByParameter);
				}

				if(!reference.DeletedDate.IsNull)
				{
					SqlParameter deletedDateParameter = new SqlParameter("@DeletedDate", SqlDbType.DateTime);
					deletedDateParameter.Value = reference.DeletedDate.GetDateTime;
					da.SelectCommand.Parameters.Add(deletedDateParameter);
				}

				// Fill is not used here, so the connection has to be opened before
				// ExecuteNonQuery; disposal at the end of the using block closes it.
				conn.Open();
				da.SelectCommand.ExecuteNonQuery();
			}
		}

		public static void DeleteReference(int idReference)
		{
			using (SqlConnection conn = Connections.Portal)
			{
				SqlDataAdapter da = new SqlDataAdapter("proc_PHARMA_DeleteReference", conn);
				da.SelectCommand.CommandType = CommandType.StoredProcedure;
				
				SqlParameter idReferenceParameter = new SqlParameter("@Id_Reference", SqlDbType.Int);
				idReferenceParameter.Value = idReference;
				da.SelectCommand.Parameters.Add(idReferenceParameter);

				SqlParameter deletedByParameter = new SqlParameter("@DeletedBy", SqlDbType.Int);
				deletedByParameter.Value = PortalSecurity.UserId;
				da.SelectCommand.Parameters.Add(deletedByParameter);
	
				conn.Open();
				da.SelectCommand.ExecuteNonQuery();
			}
		}

		public static bool IsPossibleToSaveReference(Reference reference)
		{
			using (SqlConnection conn = Connections.Portal)
			{
				SqlDataAdapter da = new SqlDataAdapter("proc_PHARMA_IsPossibleToSaveReference", conn);
				da.SelectCommand.CommandType = CommandType.StoredProcedure;

				SqlParameter fromContactIdParameter = new SqlParameter("@FromContactId", SqlDbType.UniqueIdentifier);
				fromContactIdParameter.Value = reference.FromContactId.ToGuid();
				da.SelectCommand.Parameters.Add(fromContactIdParameter);

				SqlParameter referenceTypeIdParameter = new SqlParameter("@ReferenceTypeId", SqlDbType.Int);
				referenceTypeIdParameter.Value = reference.Id_ReferenceType;
				da.SelectCommand.Parameters.Add(referenceTypeIdParameter);

				SqlParameter resultParameter = new SqlParameter( "@result", SqlDbType.Bit);
				resultParameter.Direction = ParameterDirection.Output;
				da.SelectCommand.Parameters.Add(resultParameter);

				// @Id_Reference is sent only when the reference type id is greater than zero.
				// Otherwise the call carries just the contact id, the type and the output
				// parameter.
				if(reference.Id_ReferenceType>0)
				{
					SqlParameter referenceIdParameter = new SqlParameter("@Id_Reference", SqlDbType.Int);
					referenceIdParameter.Value = reference.Id_Reference;
					da.SelectCommand.Parameters.Add(referenceIdParameter);
				}

				conn.Open();
				bool result = false;
				da.SelectCommand.ExecuteNonQuery();

				// A bit output comes back as a boolean whose text is True or False, which
				// bool.Parse accepts. If the procedure leaves @result null, Parse throws
				// FormatException.
				result = bool.Parse(resultParameter.Value.ToString());

				return result;
			}
		}
	}
}
