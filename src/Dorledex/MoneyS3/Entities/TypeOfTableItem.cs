namespace Dorledex.MoneyS3.Entities
{
	/// <summary>
	/// Kinds of Money S3 table items (address keys, activities, ...) and of the user-field columns
	/// that hold them for a contact.
	/// </summary>
	public enum TypeOfTableItem
	{
		Unknown,
		AddressKey,
		Activity,
		Region,
		WebAddress,
		HeadQuarters,
		CodeForeignKey,
		ADDRESS,
		ACTIVITY,
		FIRMCATEGORY,
		PERSONCATEGORY
	}
}
