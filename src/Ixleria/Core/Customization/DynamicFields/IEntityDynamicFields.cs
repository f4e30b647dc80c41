namespace Ixleria.Core.Customization.DynamicFields
{
    using Ixleria.Core.Customization.Lists;
	/// <summary>
	/// Dynamic fields of one entity; each field is addressed by the id of its defining list item.
	/// </summary>
	public interface IEntityDynamicFields
	{
		int IdEntity
		{
			get;
		}
		/// <summary>
		/// The NotDefinedFields overload taking an array lets a caller pass the result of this
		/// method instead of reading the fields twice.
		/// </summary>
		IDynamicField[] ListFields();
		
		
		/// <summary>
		/// Obtain all defined Dynamic Fields which weren't defined for the Client
		/// </summary>
		IListItem[] NotDefinedFields();
		/// <summary>
		/// Obtain all defined Dynamic Fields which weren't defined in the parameter list
		/// </summary>
		/// <param name="definedFields">all defined Dynamic Fields of the Client</param>
		IListItem[] NotDefinedFields(IDynamicField[] definedFields);

        IDynamicField GetField(int valueTypeId);
        /// <summary>
        /// Try-style lookup; the returned flag tells whether field holds a defined field.
        /// </summary>
        bool IsFieldDefined(int valueTypeId, out IDynamicField field);
		IDynamicField AddField(int valueTypeId, string fieldValue, int order);
        void RemoveField(int valueTypeId);
        IDynamicField UpdateField(int valueTypeId, string fieldValue, int order);

	}
}
