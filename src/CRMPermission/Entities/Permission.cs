using System;

namespace CRMPermission.Entities
{
	/// <summary>
	/// Kinds of entity whose read and write rights are given to departments.
	/// </summary>
	public enum EnumEntityType
	{
		Contact,
		CompanyMember,
		Person,
		CallCenterGroup,
		CampaignGroup
	}

	/// <summary>
	/// Read and write rights of the departments to one entity: a bit mask each, one bit per
	/// department (see DepartmentChooser).
	/// </summary>
	public class Permission
	{
		public EnumEntityType EntityType;
		public object IdEntity;
		public long ReadPermission = 0;
		public long WritePermission = 0;

		public Permission(EnumEntityType entityType, object idEntity)
		{
			EntityType = entityType;
			IdEntity = idEntity;
		}

		public void LoadBitMasks()
		{
			Services.PermissionServices.LoadBitMasks(this);
		}
	}
}
