/*
 * Static service layer for research data: contracts, research patients and their unit links,
 * research doctors, units, sections and the researches themselves. Each write checks a few fields,
 * calls the matching ResearchDataServices method and turns its integer status into a Boolean. Only
 * a status above zero counts as success. Each read turns a returned DataRow into an entity or
 * null, and a DataTable into an entity array that is empty rather than null. Creates with an out
 * id set it to Research.NullInt first, and closing the last open section of a research also closes
 * the research.
 */
using System;
using System.Collections;

using System.Data;


using Pharma.Entities;
using Pharma.DataLayer;

namespace Pharma.Services
{
    /// <summary>
    /// The class has no fields, so its static methods need no setup and share no state between
    /// calls.
    /// </summary>
    public class ResearchServices
    {
        #region Contract 

        public static Boolean CreateContract(ResearchContract createdContract, out int newContractId)
        {
            int status = 0;
            // An out parameter must be assigned on every path, so a caller that fails validation
            // receives the Research.NullInt sentinel instead of an id.
            newContractId = Research.NullInt;

            // Content.Length >= 0 holds for any non-null Content, so an empty Content passes and
            // only a non-empty ContractName is really required; a null Content or ContractName
            // throws NullReferenceException rather than returning false.
            if (createdContract.Content.Length >= 0 && createdContract.ContractName.Length > 0)
            {
                status = ResearchDataServices.CreateContract(createdContract, out newContractId);

                // Only a positive status means success: for example, status 1 gives true, while 0
                // or a negative value gives false.
                if (status > 0)
                    return true;
            }

            return false;
        }

        public static Boolean UpdateContract(ResearchContract updatedContract)
        {
            int status = 0;

            // An update needs an existing key above zero and a non-empty name; Content is not
            // checked here.
            if (updatedContract.PrimaryKey > 0 && updatedContract.ContractName.Length > 0)
            {
                status = ResearchDataServices.UpdateContract(updatedContract);

                if (status > 0)
                    return true;
            }

            return false;
        }

        public static Boolean DeleteContract(int id_DeletedContract)
        {
            int status = 0;

            // The id is not checked: any value, zero or negative included, goes straight to the
            // data layer, and false only means its status was not positive.
            status = ResearchDataServices.DeleteContract(id_DeletedContract);

            if (status > 0)
                return true;
            else
                return false;
        }

        public static ResearchContract GetContract(int idContract)
        {
            DataRow dataRow = ResearchDataServices.GetContract(idContract);

            // A missing row gives null, so callers must check the result before using it.
            if (dataRow != null)
                return new ResearchContract(dataRow);
            else
                return null;
        }

        public static ResearchContract[] GetNonDeletedContracts(Boolean withFullContent)
        {
            DataTable dataTable = ResearchDataServices.GetNonDeletedContracts(withFullContent);

            ArrayList entities = new ArrayList();

            // Both a null table and a table with no rows lead to the empty array below, never to
            // null, so callers can loop without a null check.
            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Each row becomes one entity, in the row order of the table.
                    entities.Add(new ResearchContract(dataRow));
                }
            }

            if (entities.Count > 0)
                return (ResearchContract[])entities.ToArray(typeof(ResearchContract));
            else
                return new ResearchContract[0];
        }

        #endregion

        #region Research Patients
        public static Boolean DeleteResearchPatient(int patientId)
        {
            int status = 0;

            status = ResearchDataServices.DeleteResearchPatient(patientId);

            if (status > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// UpdateResearchPatientUnits also calls this data-layer delete, but ignores its status.
        /// </summary>
        public static Boolean DeleteResearchPatientUnits(int idPatient)
        {
            int status = 0;

            status = ResearchDataServices.DeleteResearchPatientUnits(idPatient);

            if (status > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Replaces a patient's unit links in two steps: it deletes them all, then inserts each id
        /// in order through CreateResearchPatientUnit. The delete status is not checked, so the
        /// inserts run whatever it returns.
        /// </summary>
        public static Boolean UpdateResearchPatientUnits(int idPatient, int[] unitIds)
        {
            //first delete all patientUnits relations
            ResearchDataServices.DeleteResearchPatientUnits(idPatient);

            // A null or empty array leaves the patient with no links and returns true.
            if (unitIds != null && unitIds.Length > 0)
            {
                //then insert patient-unit relations
                for (int i = 0; i < unitIds.Length; i++)
                    if (!CreateResearchPatientUnit(idPatient, unitIds[i])) return false;
            }
            // Reached only when each insert succeeded. Otherwise false returns at the first
            // failure, with the old links already gone and earlier new ones kept. For example,
            // unitIds {4, 0, 7} inserts 4, fails on 0 because ids must be above zero, and never
            // tries 7.
            return true;
        }

        /// <summary>
        /// Creates the patient, then links the new key to each id in PatientUnitsIds.
        /// CreateResearchPatient already rejects an empty PatientUnitsIds, so the loop always has
        /// at least one id.
        /// </summary>
        public static Boolean CreateResearchPatientWithUnits(ResearchPatient createdResearchPatient)
        {
            int newResearchPatientId;

            //first create ResearchPatient
            if (CreateResearchPatient(createdResearchPatient, out newResearchPatientId))
            {
                //then create all patient-unit relations
                for (int i = 0; i < createdResearchPatient.PatientUnitsIds.Length; i++)
                    if (!CreateResearchPatientUnit(newResearchPatientId, createdResearchPatient.PatientUnitsIds[i])) return false;
                // A failed link returns false above, but the patient row created first stays, so
                // false does not mean nothing was written.
                return true;
            }
            else
                return false;


        }
        /// <summary>
        /// Inserts a patient-unit relation
        /// </summary>
        public static Boolean CreateResearchPatientUnit(int patientId, int unitId)
        {
            int status = 0;

            // Both keys must be positive; otherwise false is returned without calling the data
            // layer.
            if (patientId > 0 && unitId > 0)
            {
                status = ResearchDataServices.CreateResearchPatientUnit(patientId, unitId);

                if (status > 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Inserts a research's patient
        /// </summary>
        public static Boolean CreateResearchPatient(ResearchPatient createdResearchPatient, out int newResearchPatientId)
        {
            int status = 0;
            newResearchPatientId = Research.NullInt;

            // A doctor id of zero passes, but the patient must list at least one unit id; a null
            // PatientUnitsIds throws instead of returning false.
            if (createdResearchPatient.Id_ResearchDoctor >= 0 && createdResearchPatient.PatientUnitsIds.Length > 0)
            {
                status = ResearchDataServices.CreateResearchPatient(createdResearchPatient, out newResearchPatientId);

                if (status > 0)
                    return true;
            }

            return false;
        }

        public static ResearchPatient[] GetResearchDoctorNonDeletedPatients(int ResearchDoctorId)
        {
            DataTable dataTable = ResearchDataServices.GetResearchDoctorNonDeletedPatients(ResearchDoctorId);

            ArrayList entities = new ArrayList();

            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    entities.Add(new ResearchPatient(dataRow));
                }
            }

            if (entities.Count > 0)
                return (ResearchPatient[])entities.ToArray(typeof(ResearchPatient));
            else
                return new ResearchPatient[0];
        }

        #endregion

        #region ResearchDoctor

        public static Boolean UpdateResearchDoctor(ResearchDoctor updatedResearchDoctor, Boolean close)
        {
            int status = 0;

            // Needs a positive key and a non-empty contact Guid; the close flag is forwarded
            // unchanged.
            if (updatedResearchDoctor.PrimaryKey > 0 &&
                updatedResearchDoctor.Id_Contact != Guid.Empty)
            {
                status = ResearchDataServices.UpdateResearchDoctor(updatedResearchDoctor, close);

                if (status > 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        ///  Инсертиране на научен лекар от представител
        /// </summary>
        public static Boolean CreateResearchDoctor(ResearchDoctor createdResearchDoctor, out int newResearchDoctorId)
        {
            int status = 0;
            newResearchDoctorId = Research.NullInt;

            // A section id of zero is accepted; a negative section id or an empty contact Guid
            // returns false.
            if (createdResearchDoctor.Id_ResearchSection >= 0 &&
                createdResearchDoctor.Id_Contact != Guid.Empty)
            {
                status = ResearchDataServices.CreateResearchDoctor(createdResearchDoctor, out newResearchDoctorId);

                if (status > 0)
                    return true;
            }

            return false;
        }

        public static Boolean DeleteResearchDoctor(int researchDoctorId)
        {
            int status = 0;

            status = ResearchDataServices.DeleteResearchDoctor(researchDoctorId);

            if (status > 0)
                return true;
            else
                return false;
        }

        public static ResearchDoctor GetResearchDoctor(int idResearchDoctor)
        {
            DataRow dataRow = ResearchDataServices.GetResearchDoctor(idResearchDoctor);

            if (dataRow != null)
                return new ResearchDoctor(dataRow);
            else
                return null;
        }

        public static ResearchDoctor[] GetResearchSectionNonDeletedDoctors(int ResearchSectionId)
        {
            DataTable dataTable = ResearchDataServices.GetResearchSectionNonDeletedDoctors(ResearchSectionId);

            ArrayList entities = new ArrayList();

            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    entities.Add(new ResearchDoctor(dataRow));
                }
            }

            if (entities.Count > 0)
                return (ResearchDoctor[])entities.ToArray(typeof(ResearchDoctor));
            else
                return new ResearchDoctor[0];
        }
        #endregion

        #region ResearchUnit

        public static int[] GetPatientUnitsIds(int PatientId)
        {
            DataTable dataTable = ResearchDataServices.GetPatientUnitsIds(PatientId);

            ArrayList unitIds = new ArrayList();

            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Only each row's key is read, through ResearchUnit.GetPrimaryKeyFromRow, not
                    // a whole entity.
                    unitIds.Add(ResearchUnit.GetPrimaryKeyFromRow(dataRow));
                }
            }

            // ToArray(typeof(int)) copies the boxed keys into an int[]; an element that is not a
            // boxed Int32 makes it throw InvalidCastException.
            if (unitIds.Count > 0)
                return (int[])unitIds.ToArray(typeof(int));
            else
            {
                return new int[0];
            }
        }

        public static ResearchUnit[] GetResearchNonDeletedUnits(int ResearchId)
        {
            DataTable dataTable = ResearchDataServices.GetResearchNonDeletedUnits(ResearchId);

            ArrayList entities = new ArrayList();

            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    entities.Add(new ResearchUnit(dataRow));
                }
            }

            if (entities.Count > 0)
                return (ResearchUnit[])entities.ToArray(typeof(ResearchUnit));
            else
                return new ResearchUnit[0];
        }

        /// <summary>
        /// Инсертира единица от проучването
        /// </summary>
        public static Boolean CreateResearchUnit(ResearchUnit createdResearchUnit)
        {
            int status = 0;

            // Amount may be zero, the research must be set (not Research.NullInt) and Name must be
            // non-empty.
            if (createdResearchUnit.Amount >= 0 &&
                createdResearchUnit.Id_Research != Research.NullInt &&
                createdResearchUnit.Name.Length > 0)
            {
                status = ResearchDataServices.CreateResearchUnit(createdResearchUnit);

                if (status > 0)
                    return true;
            }

            return false;
        }

        public static Boolean DeleteResearchUnit(int researchUnitId)
        {
            int status = 0;

            status = ResearchDataServices.DeleteResearchUnit(researchUnitId);

            if (status > 0)
                return true;
            else
                return false;
        }
        #endregion

        #region ResearchSection
        public static int GetResearchRepresentantSectionId(int idResearch, int id_Representant)
        {
            DataRow dataRow = ResearchDataServices.GetResearchRepresentantSectionId(idResearch, id_Representant);

            // A missing row and a DBNull id_ResearchSection both give Research.NullInt, so callers
            // compare against that sentinel rather than null.
            if ((dataRow != null) && (!dataRow.IsNull("id_ResearchSection")))
                return Convert.ToInt32(dataRow["id_ResearchSection"]);
            else
                return Research.NullInt;
        }

        public static ResearchSection GetResearchSection(int idResearchSection)
        {
            DataRow dataRow = ResearchDataServices.GetResearchSection(idResearchSection);

            if (dataRow != null)
                return new ResearchSection(dataRow);
            else
                return null;
        }

        /// <summary>
        /// Проверява за наичия открит участък в изследването
        /// </summary>
        private static Boolean IsAllResearchSectionsClosed(int Id_Research)
        {
            // Only non-deleted sections are read, so deleted ones never block closing. The result
            // is true only with at least one section, all Closed. For example, {Closed, Closed}
            // gives true, any other state returns false at that section, and no sections gives
            // false.
            ResearchSection[] researchSections = GetResearchNonDeletedSections(Id_Research);

            if (researchSections != null && researchSections.Length > 0)
            {
                foreach (ResearchSection section in researchSections)
                    if (section.State != (int)ResearchSectionState.Closed) return false;

                return true;
            }
            else
                return false;
        }


        public static Boolean CloseResearchSection(int id_ResearchSection)
        {
            int status = 0;

            // A non-positive id returns false without a data call.
            if (id_ResearchSection > 0)
            {
                status = ResearchDataServices.CloseResearchSection(id_ResearchSection);

                //fron all sections is closed close research
                if (status > 0)
                {
                    // The section is re-read only to learn its research. The close above runs
                    // before the sections are read back, so this section can count as closed in
                    // the check below.
                    ResearchSection currSection = GetResearchSection(id_ResearchSection);
                    if (currSection != null)
                    {
                        Research research = GetResearch(currSection.Id_Research);
                        if (research != null)
                        {
                            // The research is closed only if it is not closed yet and every
                            // non-deleted section is closed; CloseResearch's result is ignored.
                            if ((research.State != (int)ResearchState.Closed) && ((IsAllResearchSectionsClosed(research.PrimaryKey))))
                                CloseResearch(research.PrimaryKey);
                        }

                    }

                    // True means the section close succeeded, whether or not the research was
                    // closed. A missing section or research skips the cascade but still returns
                    // true.
                    return true;
                }
            }

            return false;
        }

        public static Boolean UpdateResearchSection(int id_ResearchSection, decimal sectionBudget)
        {
            int status = 0;

            // A budget of zero is allowed; a negative budget or a non-positive id returns false
            // without a data call.
            if (id_ResearchSection > 0 &&
                sectionBudget >= 0)
            {
                status = ResearchDataServices.UpdateResearchSection(id_ResearchSection, sectionBudget);

                if (status > 0)
                    return true;
            }

            return false;
        }

        public static ResearchSection[] GetResearchNonDeletedSections(int ResearchId)
        {
            DataTable dataTable = ResearchDataServices.GetResearchNonDeletedSections(ResearchId);

            ArrayList entities = new ArrayList();

            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    entities.Add(new ResearchSection(dataRow));
                }
            }

            if (entities.Count > 0)
                return (ResearchSection[])entities.ToArray(typeof(ResearchSection));
            else
                return new ResearchSection[0];
        }

        /// <summary>
        /// Инсертира научен участък
        /// </summary>
        public static Boolean CreateResearchSection(ResearchSection createdResearchSection)
        {
            int status = 0;

            // Budget may be zero; the research and the representant must both be set, not
            // Research.NullInt.
            if (createdResearchSection.Budget >= 0 &&
                createdResearchSection.Id_Research != Research.NullInt &&
                createdResearchSection.Id_Representant != Research.NullInt)
            {
                status = ResearchDataServices.CreateResearchSection(createdResearchSection);

                if (status > 0)
                    return true;
            }

            return false;
        }

        public static Boolean DeleteResearchSection(int researchSectionId)
        {
            int status = 0;

            status = ResearchDataServices.DeleteResearchSection(researchSectionId);

            if (status > 0)
                return true;
            else
                return false;
        }

        #endregion

        #region Research
        public static Research[] GetAllNonDeletedResearches()
        {
            DataTable dataTable = ResearchDataServices.GetAllNonDeletedResearches();

            ArrayList entities = new ArrayList();

            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    entities.Add(new Research(dataRow));
                }
            }

            if (entities.Count > 0)
                return (Research[])entities.ToArray(typeof(Research));
            else
                return new Research[0];
        }

        public static Research[] GetRepresentantNonDeletedResearches(int idRepresentant)
        {
            // Same mapping as GetAllNonDeletedResearches, with the rows filtered by representant
            // in the data layer.
            DataTable dataTable = ResearchDataServices.GetRepresentantNonDeletedResearches(idRepresentant);

            ArrayList entities = new ArrayList();

            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    entities.Add(new Research(dataRow));
                }
            }

            if (entities.Count > 0)
                return (Research[])entities.ToArray(typeof(Research));
            else
                return new Research[0];
        }

        public static Boolean DeleteResearch(int researchId)
        {
            int status = 0;

            status = ResearchDataServices.DeleteResearch(researchId);

            if (status > 0)
                return true;
            else
                return false;
        }

        public static Research GetResearch(int idResearch)
        {
            DataRow dataRow = ResearchDataServices.GetResearch(idResearch);

            if (dataRow != null)
                return new Research(dataRow);
            else
                return null;
        }

        public static Boolean UpdateResearch(Research updatedResearch, Boolean run)
        {
            int status = 0;

            // Needs a positive key, a non-negative budget, and a non-empty Name and Owner; run is
            // forwarded unchanged.
            if (updatedResearch.PrimaryKey > 0 &&
                updatedResearch.Budget >= 0 &&
                updatedResearch.Name.Length > 0 &&
                updatedResearch.Owner.Length > 0)
            {
                status = ResearchDataServices.UpdateResearch(updatedResearch, run);

                if (status > 0)
                    return true;
            }

            return false;
        }

        public static Boolean CloseResearch(int id_Research)
        {
            int status = 0;

            // CloseResearchSection also calls this after the last section closes; a non-positive
            // id returns false at once.
            if (id_Research > 0)
            {
                status = ResearchDataServices.CloseResearch(id_Research);

                if (status > 0)
                    return true;
            }

            return false;
        }

        public static Boolean CreateResearch(Research createdResearch, out int newResearchId)
        {
            int status = 0;
            newResearchId = Research.NullInt;

            // Same checks as UpdateResearch except the key, which comes back from the data layer
            // through newResearchId.
            if (createdResearch.Budget >= 0 &&
                createdResearch.Name.Length > 0 &&
                createdResearch.Owner.Length > 0)
            {
                status = ResearchDataServices.CreateResearch(createdResearch, out newResearchId);

                if (status > 0)
                    return true;
            }

            return false;
        }

        #endregion
    }
}
