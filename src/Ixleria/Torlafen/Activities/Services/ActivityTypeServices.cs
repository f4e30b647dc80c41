using ASPNetPortal;

using TALTERIA.CRM.Core.Exceptions.Activities;

using Ixleria.Torlafen.Activities.DataLayer;
using Ixleria.Torlafen.Activities.Entities;


namespace Ixleria.Torlafen.Activities.Services
{
	/// <summary>
	/// Provides services for the activity type entities.
	/// </summary>
	public class ActivityTypeServices
	{
		/// <summary>
		/// Contains the name of the class.
		/// </summary>
		private const string className = "Ixleria.Torlafen.Activities.Services.ActivityTypeServices";

		/// <summary>
		/// Gets the activity type name given the activity type database id.
		/// </summary>
		/// <param name="id">The activity type id.</param>
		/// <returns>The activity type name.</returns>
		public static string GetActivityTypeNameById(int id)
		{
			return ActivityTypeDataServices.GetActivityTypeNameById(id);
		}


		/// <summary>
		/// Fetch the activity type id for the given categories and kind.
		/// </summary>
		/// <returns>The activity type id.</returns>
		public static int GetActivityTypeIdForCategory(string categories, Activity.Kinds kind)
		{
			return ActivityTypeDataServices.GetActivityTypeIdForCategory(categories, kind);
		}

		/// <summary>
		/// Fetch the default activity id.
		/// </summary>
		/// <returns>The primary key of the standard activity type of the kind, or 0 if none.</returns>
		public static int GetActivityDefaultByKind(Activity.Kinds kind)
		{
			// Returns the key of the first standard type in the list order, so if several types of
			// one kind are marked standard only the first counts; an empty list gives 0.
			IActivityType[] aT = ListActivityTypesByKind(kind);
			for (int i = 0; i < aT.Length; i++)
				if (aT[i].IsStandard) return aT[i].PrimaryKey;
			return 0;
		}


		/// <summary>
		/// Gets the information of the activity type specifyed for a given primary key.
		/// </summary>
		/// <param name="primaryKey">The unique identifier of the activity type to be retrieved.</param>
		/// <returns>An instance of the Activity Type that implementes the information of the activity type.</returns>
		public static IActivityType GetActivityTypeByPrimaryKey(int primaryKey)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the GetActivityTypeByPrimaryKey(" + primaryKey + ") service.", className);
				return ActivityTypes.GetItemByPrimaryKey(primaryKey);
			}
			catch (System.SystemException e)
			{
				// Only System.SystemException is wrapped; exceptions outside that hierarchy pass
				// through unchanged.
				throw new UnableToGetActivityTypeDataException(e);
			}
		}


		/// <summary>
		/// Creates a new activity type.
		/// </summary>
		/// <param name="activityTypeData">The data of the activity type to be created.</param>
		public static IActivityType CreateActivityType(IActivityType activityTypeData)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the CreateActivityType() service.", className);

				System.Collections.ArrayList errors;
				// Validation runs before the duplicate-name check, so the name is checked in its
				// normalized form.
				if (!activityTypeData.NormalizeAndCheckIntegrity(out errors))
					throw new ItemIntegrityErrorException(errors);

				// The name check reads the cached list, so a type added by another process since
				// the last reload is not seen here.
				if (ActivityTypes.ItemWithNameExists(activityTypeData.Name))
					throw new ActivityTypeAlreadyExistsException(activityTypeData.Name);

				// The returned object is built from what the data layer returns, not from the
				// caller's instance.
				IActivityType newActivityType =
					new ActivityType(ActivityTypeDataServices.CreateActivityType(activityTypeData));
				// Reload after the write so later list calls include the new type.
				ActivityTypes.ReLoad();
				return newActivityType;
			}
			catch (System.SystemException e)
			{
				// A failure during ReLoad is also reported as a failed create, even though the row
				// was already written.
				throw new UnableToCreateActivityTypeException(e);
			}
		}


		/// <summary>
		/// Gets the information of all activity types.
		/// </summary>
		/// <returns>An array with the information of all activity types.</returns>
		public static IActivityType[] ListAllActivityTypes()
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListAllActivityTypes() service.", className);
				return ActivityTypes.ListAllItems();
			}
			catch (System.SystemException e)
			{
				throw new UnableToListActivityTypesException(e);
			}
		}


		/// <summary>
		/// Lists all Activity Types by Kind.
		/// </summary>
		/// <returns>The Activity Types by Kind.</returns>
		public static IActivityType[] ListActivityTypesByKind(Activity.Kinds kind)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListActivityTypesByKind() service.", className);
				IActivityType[] aTypes = ActivityTypes.ListAllItems();
				// Capacity is the full list length, the most the filter can keep; the result array
				// is then sized to the exact match count, so a kind with no types gives an empty
				// array.
				System.Collections.ArrayList aTByKind = new System.Collections.ArrayList(aTypes.Length);
				foreach (IActivityType item in aTypes)
					if (item.ActivityKind == kind) aTByKind.Add(item);

				IActivityType[] r = new IActivityType[aTByKind.Count];
				aTByKind.CopyTo(r, 0);
				return r;
			}
			catch (System.SystemException e)
			{
				throw new UnableToListActivityTypesException(e);
			}
		}


		/// <summary>
		/// Lists all Activity Types Active by Kind.
		/// </summary>
		/// <returns>The Activity Types by Kind.</returns>
		public static IActivityType[] ListActiveActivityTypesByKind(Activity.Kinds kind)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListActiveActivityTypesByKind() service.", className);
				// Same filter as ListActivityTypesByKind, but over active items only.
				IActivityType[] aTypes = ActivityTypes.ListActiveItems();
				System.Collections.ArrayList aTByKind = new System.Collections.ArrayList(aTypes.Length);
				foreach (IActivityType item in aTypes)
					if (item.ActivityKind == kind) aTByKind.Add(item);

				IActivityType[] r = new IActivityType[aTByKind.Count];
				aTByKind.CopyTo(r, 0);
				return r;
			}
			catch (System.SystemException e)
			{
				throw new UnableToListActivityTypesException(e);
			}
		}


		/// <summary>
		/// Lists all Activity Types of the task kind.
		/// </summary>
		/// <returns>The task Activity Types.</returns>
		public static IActivityType[] ListAllTaskActivityTypes()
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListAllTaskActivityTypes() service.", className);
				// Same as ListActivityTypesByKind(Activity.Kinds.Task).
				IActivityType[] aTypes = ActivityTypes.ListAllItems();
				System.Collections.ArrayList aTByKind = new System.Collections.ArrayList(aTypes.Length);
				foreach (IActivityType item in aTypes)
					if (item.ActivityKind == Activity.Kinds.Task) aTByKind.Add(item);

				IActivityType[] r = new IActivityType[aTByKind.Count];
				aTByKind.CopyTo(r, 0);
				return r;
			}
			catch (System.SystemException e)
			{
				throw new UnableToListActivityTypesException(e);
			}
		}


		/// <summary>
		/// Lists all Activity Types of the event kind.
		/// </summary>
		/// <returns>The event Activity Types.</returns>
		public static IActivityType[] ListAllEventActivityTypes()
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListAllEventActivityTypes() service.", className);
				// Same as ListActivityTypesByKind(Activity.Kinds.Event).
				IActivityType[] aTypes = ActivityTypes.ListAllItems();
				System.Collections.ArrayList aTByKind = new System.Collections.ArrayList(aTypes.Length);
				foreach (IActivityType item in aTypes)
					if (item.ActivityKind == Activity.Kinds.Event) aTByKind.Add(item);

				IActivityType[] r = new IActivityType[aTByKind.Count];
				aTByKind.CopyTo(r, 0);
				return r;
			}
			catch (System.SystemException e)
			{
				throw new UnableToListActivityTypesException(e);
			}
		}


		/// <summary>
		/// Gets the information of all active activity types.
		/// </summary>
		/// <returns>An array with the information of all active activity types.</returns>
		public static IActivityType[] ListActiveActivityTypes()
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the ListActiveActivityTypes() service.", className);
				return ActivityTypes.ListActiveItems();
			}
			catch (System.SystemException e)
			{
				throw new UnableToListActivityTypesException(e);
			}
		}


		/// <summary>
		/// Updates the activity type specified.
		/// </summary>
		/// <param name="updatedActivityType">The updated IActivityType data.</param>
		/// <returns>The updated IActivityType instance.</returns>
		public static IActivityType UpDateActivityType(IActivityType updatedActivityType)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the UpDateActivityType() service.", className);

				System.Collections.ArrayList errors;
				// Validation runs on the incoming data, while the permission check uses the stored
				// type fetched by the same key.
				if (!updatedActivityType.NormalizeAndCheckIntegrity(out errors))
					throw new ItemIntegrityErrorException(errors);

				// A lookup failure is wrapped first as UnableToGetActivityTypeDataException and,
				// if it is a SystemException, wrapped again by the catch below.
				IActivityType activityTypeToUpDate = GetActivityTypeByPrimaryKey(updatedActivityType.PrimaryKey);
				// Rights are checked on the stored type, not on the caller's data.
				if (!activityTypeToUpDate.CanUpDate())
					throw new InvalidAccessRightsException();

				// The cache is reloaded only after the write succeeds, so a failed write leaves
				// the cached list unchanged.
				IActivityType upDatedActivityType = new ActivityType(ActivityTypeDataServices.UpDateActivityType(updatedActivityType));
				ActivityTypes.ReLoad();
				return upDatedActivityType;
			}
			catch (System.SystemException e)
			{
				throw new UnableToUpDateActivityTypeException(e);
			}
		}


		/// <summary>
		/// Deletes the activity type specified.
		/// </summary>
		/// <param name="primaryKey">The primary key of the activity type to be deleted.</param>
		public static void DeleteActivityType(int primaryKey)
		{
			try
			{
				System.Diagnostics.Trace.Write("Processing the DeleteActivityType(" + primaryKey + ") service.", className);

				IActivityType ActivityTypeToDelete = GetActivityTypeByPrimaryKey(primaryKey);
				// The permission check comes before the standard check, so a caller without rights
				// gets the access error even for a standard type.
				if (!ActivityTypeToDelete.CanDelete()) throw new InvalidAccessRightsException();
				// Standard types are never deleted here, since GetActivityDefaultByKind relies on
				// one existing for each kind.
				if (ActivityTypeToDelete.IsStandard) throw new UnableToDeleteStandardActivityType(ActivityTypeToDelete.Name);

				Ixleria.Torlafen.Activities.DataLayer.ActivityTypeDataServices.DeleteActivityType(primaryKey);
				// Reload after the delete so the removed type no longer appears in lists.
				ActivityTypes.ReLoad();
			}
			catch (System.SystemException e)
			{
				throw new UnableToDeleteActivityTypeException(e);
			}
		}

		/// <summary>
		/// Gets the Phone Call Message activity id.
		/// </summary>
		/// <returns>The Phone Call Message activity id.</returns>
		public static int GetPhoneCallMessageActivityID()
		{
			// Each id below is read from application settings at every call; no value is cached
			// here.
			return Functions.GetIntFromAppSettings("PhoneCallMessageActivityID");
		}

		/// <summary>
		/// Gets the Phone Call Message task id.
		/// </summary>
		/// <returns>The Phone Call Message task id.</returns>
		public static int GetPhoneCallMessageTaskID()
		{
			return Functions.GetIntFromAppSettings("PhoneCallMessageTaskID");
		}

		/// <summary>
		/// Gets the Planned Visit Task id.
		/// </summary>
		/// <returns>The Planned Visit Task id.</returns>
		public static int GetPlannedVisitTaskID()
		{
			return Functions.GetIntFromAppSettings("PlannedVisitTaskID");
		}

		/// <summary>
		/// Gets the Training Activity id.
		/// </summary>
		/// <returns>The Training Activity id.</returns>
		public static int GetTrainingActivityID()
		{
			return Functions.GetIntFromAppSettings("TrainingActivityID");
		}
	}
}
