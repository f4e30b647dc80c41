/*
 * Reads and writes the dynamic field values of one entity, in a table whose name is given at
 * construction. Add, remove, update and get first call IsFieldDefined to decide whether and how to
 * act. Each write runs two steps inside one serializable transaction: it shifts the FieldOrder of
 * the entity's other fields to make room or close a gap, and it changes the row itself, so both
 * commit or roll back together. Add and update return the field as re-read from the database, and
 * AddField becomes UpdateField when the value type already has a row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using Ixleria.Core.Customization;
using Ixleria.Core.Customization.Lists;

using Ixleria.Invoicing.DataLayer;
using Ixleria.Invoicing.ServiceInterface;

namespace Ixleria.Core.Customization.DynamicFields
{
    public class EntityDynamicFields : IEntityDynamicFields
    {
        /// <summary>
        /// In every query the {0} placeholder is replaced with the table name through
        /// string.Format. All other values are passed as parameters.
        /// </summary>
        protected const string SQLInsertQuery = @"INSERT INTO {0} (id_Entity, id_ValueType, FieldValue, FieldOrder) VALUES (@IdEntity, @IdValueType, @FieldValue, @FieldOrder)";
        protected const string SQLLoadQuery = @"SELECT * FROM {0} WHERE id_Entity=@IdEntity ORDER BY FieldOrder";
        protected const string SQLUpDateQuery = @"UPDATE {0} SET FieldValue=@FieldValue, FieldOrder=@FieldOrder WHERE id_Entity=@IdEntity AND id_ValueType=@IdValueType";
        protected const string SQLDeleteQuery = @"DELETE FROM {0} WHERE id_Entity=@IdEntity AND id_ValueType=@IdValueType";
        protected const string SQLMoveUpQuery = @"UPDATE {0} SET FieldOrder=FieldOrder-1 WHERE id_Entity=@IdEntity AND FieldOrder>@OldFieldOrder AND FieldOrder<=@NewFieldOrder";
        /// <summary>
        /// Used when a field moves to a lower order. Fields from the new position up to, but not
        /// including, the old one shift forward by one; moving from 4 to 2 turns orders 2 and 3
        /// into 3 and 4.
        /// </summary>
        protected const string SQLMoveDownQuery = @"UPDATE {0} SET FieldOrder=FieldOrder+1 WHERE id_Entity=@IdEntity AND FieldOrder>=@NewFieldOrder AND FieldOrder<@OldFieldOrder";
        /// <summary>
        /// Makes room for an insert by pushing every field at or after the target order forward by
        /// one.
        /// </summary>
        protected const string SQLMoveUpForInsertQuery = @"UPDATE {0} SET FieldOrder=FieldOrder+1 WHERE id_Entity=@IdEntity AND FieldOrder>=@FieldOrder";
        /// <summary>
        /// Closes the gap left by a delete by pulling every field after the removed order back by
        /// one.
        /// </summary>
        protected const string SQLMoveDownForDeleteQuery = @"UPDATE {0} SET FieldOrder=FieldOrder-1 WHERE id_Entity=@IdEntity AND FieldOrder>@FieldOrder";
        protected const string SQLGetItemQuery = @"SELECT * FROM {0} WHERE id_Entity=@IdEntity AND id_ValueType=@IdValueType";

        /// <summary>
        /// Every query filters by this entity. valueTypes turns id_ValueType into list items and
        /// also supplies the candidate types for NotDefinedFields.
        /// </summary>
        private int idEntity;
        private IGeneralSimpleList valueTypes;
        private string fieldValuesTableName;


        public EntityDynamicFields(int _idEntity, string _fieldValuesTableName, IGeneralSimpleList _valueTypes)
        {
            idEntity = _idEntity;
            fieldValuesTableName = _fieldValuesTableName;
            valueTypes = _valueTypes;
        }

        public int IdEntity
        {
            get
            {
                return idEntity;
            }
        }

        /// <summary>
        /// The SQL ORDER BY sorts the fields by FieldOrder. An entity with no rows gives an empty
        /// array.
        /// </summary>
        public IDynamicField[] ListFields()
        {
            SqlConnection conn;
            SqlDataAdapter adapter;

            string sqlQuery = string.Format(SQLLoadQuery, fieldValuesTableName);
            DataLayerService.GetConnectionAndAdapterForSQLCommand(sqlQuery, out conn, out adapter);

            SqlParameter paramId = new SqlParameter("@IdEntity", SqlDbType.Int);
            paramId.Value = idEntity;
            adapter.SelectCommand.Parameters.Add(paramId);

            DataSet ds = new DataSet();
            adapter.Fill(ds);
            conn.Close();
            DataTable dt = ds.Tables[0];

            IDynamicField[] arr = new IDynamicField[dt.Rows.Count];
            int i = 0;
            foreach (DataRow row in dt.Rows)
                arr[i++] = new DynamicField(row, valueTypes);
            return arr; 
        }

        public IListItem[] NotDefinedFields()
        {
            IDynamicField[] defined = ListFields();
            return NotDefinedFields(defined);
        }

        /// <summary>
        /// Builds a set of the value type keys already in use, then keeps the active value types
        /// not in that set, in the order ListActiveItems returns them. Hashtable.Add throws
        /// ArgumentException if two defined fields share a value type key.
        /// </summary>
        public IListItem[] NotDefinedFields(IDynamicField[] definedFields)
        {
            Hashtable ht = new Hashtable(definedFields.Length);
            foreach (IDynamicField field in definedFields)
                ht.Add(field.ValueType.Key, field);

            IListItem[] all = valueTypes.ListActiveItems();
            ArrayList arrList = new ArrayList(all.Length);
            foreach (IListItem item in all)
                if (!ht.ContainsKey(item.Key))
                    arrList.Add(item);

            IListItem[] arr = new IListItem[arrList.Count];
            arrList.CopyTo(arr);
            return arr;

        }

        /// <summary>
        /// Throws a plain Exception whose message is "ItemNotFoundException", so callers can only
        /// recognise it by that message.
        /// </summary>
        public IDynamicField GetField(int valueTypeId)
        {
            IDynamicField field;
            if (!IsFieldDefined(valueTypeId, out field))
                throw new Exception("ItemNotFoundException");
            return field;
        }

        /// <summary>
        /// Runs a new query on every call. On a match only the first row is used; with no match,
        /// field is set to null and false is returned.
        /// </summary>
        public bool IsFieldDefined(int valueTypeId, out IDynamicField field)
        {
            SqlConnection conn;
            SqlDataAdapter adapter;

            string sqlQuery = string.Format(SQLGetItemQuery, fieldValuesTableName);
            DataLayerService.GetConnectionAndAdapterForSQLCommand(sqlQuery, out conn, out adapter);

            SqlParameter paramIdEntity = new SqlParameter("@IdEntity", SqlDbType.Int);
            paramIdEntity.Value = idEntity;
            adapter.SelectCommand.Parameters.Add(paramIdEntity);

            SqlParameter paramIdValueType = new SqlParameter("@IdValueType", SqlDbType.Int);
            paramIdValueType.Value = valueTypeId;
            adapter.SelectCommand.Parameters.Add(paramIdValueType);

            DataSet ds = new DataSet();
            adapter.Fill(ds);
            conn.Close();
            DataTable dt = ds.Tables[0];

            if (dt.Rows.Count == 0)
            {
                field = null;
                return false;
            }
            else
            {
                field = new DynamicField(dt.Rows[0], valueTypes);
                return true;
            }
        }

        /// <summary>
        /// When the value type already has a row, nothing is inserted. The call becomes UpdateField
        /// with the same value and order, which may also move the field.
        /// </summary>
        public IDynamicField AddField(int valueTypeId, string fieldValue, int order)
        {
            IDynamicField field;
            if (IsFieldDefined(valueTypeId, out field))
                return UpdateField(valueTypeId, fieldValue, order);

   
            SqlConnection conn;
            SqlCommand mainSqlCommand;

            string sqlQuery = string.Format(SQLInsertQuery, fieldValuesTableName);
            DataLayerService.GetConnectionAndCommandForSQLCommand(sqlQuery, out conn, out mainSqlCommand);

            SqlParameter paramIdEntity = new SqlParameter("@IdEntity", SqlDbType.Int);
            paramIdEntity.Value = idEntity;
            mainSqlCommand.Parameters.Add(paramIdEntity);

            SqlParameter paramIdValueType = new SqlParameter("@IdValueType", SqlDbType.Int);
            paramIdValueType.Value = valueTypeId;
            mainSqlCommand.Parameters.Add(paramIdValueType);

            SqlParameter paramFieldValue = new SqlParameter("@FieldValue", SqlDbType.NVarChar, 100);
            paramFieldValue.Value = fieldValue;
            mainSqlCommand.Parameters.Add(paramFieldValue);

            SqlParameter paramFieldOrder = new SqlParameter("@FieldOrder", SqlDbType.Int);
            paramFieldOrder.Value = order;
            mainSqlCommand.Parameters.Add(paramFieldOrder);

            // The shift command uses the insert's connection so that both can take part in the
            // same transaction below.
            string sqlMoveUpQuery = string.Format(SQLMoveUpForInsertQuery, fieldValuesTableName);
            SqlCommand sqlMoveUpCommand = new SqlCommand(sqlMoveUpQuery, conn);
            sqlMoveUpCommand.CommandType = CommandType.Text;

            SqlParameter paramId = new SqlParameter("@IdEntity", SqlDbType.Int);
            paramId.Value = idEntity;
            sqlMoveUpCommand.Parameters.Add(paramId);

            SqlParameter paramIdVT = new SqlParameter("@IdValueType", SqlDbType.Int);
            paramIdVT.Value = valueTypeId;
            sqlMoveUpCommand.Parameters.Add(paramIdVT);

            SqlParameter paramFO = new SqlParameter("@FieldOrder", SqlDbType.Int);
            paramFO.Value = order;
            sqlMoveUpCommand.Parameters.Add(paramFO);


            conn.Open(); 
            // The shift runs before the insert so the new row is not pushed forward too. For
            // example, inserting at 2 among orders 1, 2 and 3 first makes them 1, 3 and 4, and the
            // new row then takes 2.
            SqlTransaction myTrans = conn.BeginTransaction(IsolationLevel.Serializable);
            try
            {
                //First Move Up
                sqlMoveUpCommand.Transaction = myTrans;
                sqlMoveUpCommand.ExecuteNonQuery();

                // Insert The Record
                mainSqlCommand.Transaction = myTrans;
                mainSqlCommand.ExecuteNonQuery();

                myTrans.Commit();
            }
            catch (Exception)
            {
                // On failure both steps are undone, the connection is closed and the original
                // exception is rethrown.
                myTrans.Rollback();
                conn.Close();
                throw;
            }


            conn.Close();

            // The returned field is re-read from the database.
            return GetField(valueTypeId);
        }

        /// <summary>
        /// Removing a value type that has no row does nothing and raises no error.
        /// </summary>
        public void RemoveField(int valueTypeId)
        {
            IDynamicField field;
            if (!IsFieldDefined(valueTypeId, out field))
                return;
            
            SqlConnection conn;
            SqlCommand mainSqlCommand;

            string sqlQuery = string.Format(SQLDeleteQuery, fieldValuesTableName);
            DataLayerService.GetConnectionAndCommandForSQLCommand(sqlQuery, out conn, out mainSqlCommand);

            SqlParameter paramIdEntity = new SqlParameter("@IdEntity", SqlDbType.Int);
            paramIdEntity.Value = idEntity;
            mainSqlCommand.Parameters.Add(paramIdEntity);

            SqlParameter paramIdValueType = new SqlParameter("@IdValueType", SqlDbType.Int);
            paramIdValueType.Value = valueTypeId;
            mainSqlCommand.Parameters.Add(paramIdValueType);

            string sqlMoveDownQuery = string.Format(SQLMoveDownForDeleteQuery, fieldValuesTableName);
            SqlCommand sqlMoveDownCommand = new SqlCommand(sqlMoveDownQuery, conn);
            sqlMoveDownCommand.CommandType = CommandType.Text;

            SqlParameter paramId = new SqlParameter("@IdEntity", SqlDbType.Int);
            paramId.Value = idEntity;
            sqlMoveDownCommand.Parameters.Add(paramId);

            SqlParameter paramIdVT = new SqlParameter("@IdValueType", SqlDbType.Int);
            paramIdVT.Value = valueTypeId;
            sqlMoveDownCommand.Parameters.Add(paramIdVT);

            SqlParameter paramOldFO = new SqlParameter("@FieldOrder", SqlDbType.Int);
            // The gap-closing shift uses the order stored before the delete. Removing order 3
            // among 1 to 5 turns 4 and 5 into 3 and 4.
            paramOldFO.Value = field.Order;
            sqlMoveDownCommand.Parameters.Add(paramOldFO);


            conn.Open();
            SqlTransaction myTrans = conn.BeginTransaction(IsolationLevel.Serializable);
            try
            {
                // Delete The Record
                mainSqlCommand.Transaction = myTrans;
                mainSqlCommand.ExecuteNonQuery();

                // Move Down
                sqlMoveDownCommand.Transaction = myTrans;
                sqlMoveDownCommand.ExecuteNonQuery();

                myTrans.Commit();
            }
            catch (Exception)
            {
                myTrans.Rollback();
                conn.Close();
                throw;
            }

            conn.Close();

            return;
        }

        /// <summary>
        /// Throws the same plain Exception as GetField when the value type has no row. Otherwise it
        /// rewrites the value and order and shifts the fields between the old and new positions.
        /// </summary>
        public IDynamicField UpdateField(int valueTypeId, string fieldValue, int order)
        {
            IDynamicField field;
            if (!IsFieldDefined(valueTypeId, out field))
                throw new Exception("ItemNotFoundException");

            SqlConnection conn;
            SqlCommand mainSqlCommand;

            string sqlQuery = string.Format(SQLUpDateQuery, fieldValuesTableName);
            DataLayerService.GetConnectionAndCommandForSQLCommand(sqlQuery, out conn, out mainSqlCommand);

            SqlParameter paramIdEntity = new SqlParameter("@IdEntity", SqlDbType.Int);
            paramIdEntity.Value = idEntity;
            mainSqlCommand.Parameters.Add(paramIdEntity);

            SqlParameter paramIdValueType = new SqlParameter("@IdValueType", SqlDbType.Int);
            paramIdValueType.Value = valueTypeId;
            mainSqlCommand.Parameters.Add(paramIdValueType);

            SqlParameter paramFieldValue = new SqlParameter("@FieldValue", SqlDbType.NVarChar, 100);
            paramFieldValue.Value = fieldValue;
            mainSqlCommand.Parameters.Add(paramFieldValue);

            SqlParameter paramFieldOrder = new SqlParameter("@FieldOrder", SqlDbType.Int);
            paramFieldOrder.Value = order;
            mainSqlCommand.Parameters.Add(paramFieldOrder);

            SqlCommand sqlMoveCommand = null;
           
            // When the order is unchanged, no shift command is built and the transaction runs only
            // the update.
            if (field.Order != order)
            {
                string sqlMoveQuery;
                // Moving to a lower number uses SQLMoveDownQuery, which pushes the others forward.
                // Moving to a higher number uses SQLMoveUpQuery, which pulls the others back.
                if (field.Order > order)
                    sqlMoveQuery = string.Format(SQLMoveDownQuery, fieldValuesTableName);
                else
                    sqlMoveQuery = string.Format(SQLMoveUpQuery, fieldValuesTableName);
                sqlMoveCommand = new SqlCommand(sqlMoveQuery, conn);
                sqlMoveCommand.CommandType = CommandType.Text;

                SqlParameter paramId = new SqlParameter("@IdEntity", SqlDbType.Int);
                paramId.Value = idEntity;
                sqlMoveCommand.Parameters.Add(paramId);

                SqlParameter paramIdVT = new SqlParameter("@IdValueType", SqlDbType.Int);
                paramIdVT.Value = valueTypeId;
                sqlMoveCommand.Parameters.Add(paramIdVT);

                SqlParameter paramNewFO = new SqlParameter("@NewFieldOrder", SqlDbType.Int);
                paramNewFO.Value = order;
                sqlMoveCommand.Parameters.Add(paramNewFO);

                SqlParameter paramOldFO = new SqlParameter("@OldFieldOrder", SqlDbType.Int);
                paramOldFO.Value = field.Order;
                sqlMoveCommand.Parameters.Add(paramOldFO);
            }


            conn.Open();
            SqlTransaction myTrans = conn.BeginTransaction(IsolationLevel.Serializable);
            try
            {
                // The shift has to run before the update. While the moved row still holds its old
                // order it lies outside both shift ranges; once it holds the new order, both
                // ranges include it and it would be shifted as well.
                if (field.Order != order)
                {
                    // First Move Order
                    sqlMoveCommand.Transaction = myTrans;
                    sqlMoveCommand.ExecuteNonQuery();
                }

                // Update The Record
                mainSqlCommand.Transaction = myTrans;
                mainSqlCommand.ExecuteNonQuery();

                myTrans.Commit();
            }
            catch (Exception)
            {
                myTrans.Rollback();
                conn.Close();
                throw;
            }


            conn.Close();

            // The result is read back from the database, not built from the arguments.
            return GetField(valueTypeId);
        }

}
}
