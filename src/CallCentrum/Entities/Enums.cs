namespace CallCentrum.Entities
{
    /// <summary>
    /// State of a contact in a call-centre campaign (CC_ContactStatus.Id).
    /// </summary>
    public enum EContactStatus
    {
        NotCalled = 0,
        Called = 1,
        BackCall = 2,
        Validation = 3,
        Prospective = 4,
        Ignore = 5,
        Archived = 6
    }

    /// <summary>
    /// How a call ended (CC_StatusCallHistory.Id); None while the call is going on.
    /// </summary>
    public enum EStatusCallHistory
    {
        None = 0,
        CallEndUser = 1,
        CallEndBusy = 2,
        CallEndNoAnswer = 3,
        CallEndBackCall = 4,
        CallEndInvalidNumber = 5,
        CallEndValidNumber = 6,
        CallEndNotInterest = 7,
        CallEndInterupted = 8,
        CallEndInprogress = 9
    }
}
