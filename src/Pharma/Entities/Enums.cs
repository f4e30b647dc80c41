namespace Pharma.Entities 
{
	/// <summary>
	/// Starea Sectiunii 
	/// </summary>
	public enum ResearchSectionState
	{		
		Running=1,
		Closed=2
	}

	/// <summary>
	/// Starea Studiului pentru doctor
	/// </summary>
	public enum ResearchDoctorState
	{		
		Running=1,
		Closed=2
	}

    /// <summary>
    /// Starea Studiului 
    /// </summary>
	public enum ResearchState		
	{		
		/// <summary>
		/// The values start at 1, so a zero stored for a study matches none of these states.
		/// </summary>
		Plan=1,
		Running=2,
		Closed=3		
	}

	/// <summary>
	/// The values start at zero and only cover Monday to Friday, so they do not line up with
	/// DayOfWeek.
	/// </summary>
	public enum LabourDays {Monday,Tuesday,Wednesday,Thursday,Friday}
}
