using System;
using System.Collections;

namespace TALTERIA.CRM.Core.Exceptions.Activities
{
    /// <summary>
    /// General error of the activities.
    /// </summary>
    public class ActivityGeneralException : System.ApplicationException
    {
        public ActivityGeneralException(string message) : base(message) { }
    }

    /// <summary>
    /// A parameter passed to a page or service is missing or wrong.
    /// </summary>
    public class IncorrectParameterException : System.ApplicationException
    {
        public IncorrectParameterException(string parameterName) : base("Incorrect parameter: " + parameterName) { }
    }

    /// <summary>
    /// The item failed its integrity check; the message lists the errors found.
    /// </summary>
    public class ItemIntegrityErrorException : System.ApplicationException
    {
        public ItemIntegrityErrorException(ArrayList errors) : base(JoinErrors(errors)) { }

        private static string JoinErrors(ArrayList errors)
        {
            string message = "Item integrity error:";
            if (errors != null)
                foreach (object error in errors)
                    message += " " + error;
            return message;
        }
    }

    /// <summary>
    /// The item was not found.
    /// </summary>
    public class ItemNotFoundException : System.ApplicationException
    {
        public ItemNotFoundException() : base("Item not found.") { }
    }

    /// <summary>
    /// The user has not the rights for the operation.
    /// </summary>
    public class InvalidAccessRightsException : System.ApplicationException
    {
        public InvalidAccessRightsException() : base("Invalid access rights.") { }
    }

    /// <summary>
    /// The activity cannot be edited.
    /// </summary>
    public class ActivityNotEditableException : System.ApplicationException
    {
        public ActivityNotEditableException() : base("The activity is not editable.") { }
    }

    /// <summary>
    /// An activity type of this name exists already.
    /// </summary>
    public class ActivityTypeAlreadyExistsException : System.ApplicationException
    {
        public ActivityTypeAlreadyExistsException(string name) : base("The activity type already exists: " + name) { }
    }

    /// <summary>
    /// Base of the exceptions of the service layer.
    /// </summary>
    public class ServiceLayerException : System.ApplicationException
    {
        public ServiceLayerException(string message, Exception innerException) : base(message, innerException) { }
    }
}

namespace TALTERIA.CRM.Core.Exceptions.Activities.BusinessGoals
{
    /// <summary>
    /// General error of the business goals and areas.
    /// </summary>
    public class BusinessGoalException : TALTERIA.CRM.Core.Exceptions.Activities.ActivityGeneralException
    {
        public BusinessGoalException(string message) : base(message) { }
    }
}
