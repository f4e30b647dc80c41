using System;

using System.Data;


namespace Utility.Entities
{
    #region interface IAutoCategoryRobot
    /// <summary>
    /// Specifikuje rozhraní pro plugin určený ke zpracování automatických kategorií v modulu kontaktů Torlafen Advisor
    /// </summary>
    public interface IAutoCategoryRobot
    {
        /// <summary>
        /// Vrací systémový název kategorie
        /// </summary>
        string Name
        { get; }

        /// <summary>
        /// Vrací popis kategorie, tento popis je zobrazen jako tooltip v uživatelském rozhraní Torlafen Advisor
        /// </summary>
        string Description
        { get; }

        /// <summary>
        /// Vrací barvu kategorie, která je zobrazena v uživatelském rozhraní Torlafen Advisor
        /// </summary>
        string Color
        { get; }

        /// <summary>
        /// Metoda, která vrací pole ids kontaktů, kterým je přiřazena kategorie, kterou je plugin určen ke zpracování
        /// </summary>
        /// <returns></returns>
        Guid[] GetContact();
    }
    #endregion

    /// <summary>
    /// Category row as stored in the database; Id is the plugin type name and DLL file name.
    /// </summary>
    public class AutoCategory
    {
        public string Id;

        public string Color;

        public string Name;

        public string Description;


        /// <summary>
        /// Inicializuje novou instanci objektu AutoCategory, která je určená k vložení do databáze
        /// </summary>
        /// <param name="id">Identifikátor kategorie</param>
        /// <param name="acr">Plugin, který je použit ke zpracování kategorie</param>
        public AutoCategory(string id, IAutoCategoryRobot acr)
        {
            this.Id = id;
            this.Color = acr.Color;
            this.Name = acr.Name;
            
            this.Description = acr.Description;
        }

        /// <summary>
        /// Inicializuje novou instanci objektu AutoCategory
        /// </summary>
        /// <param name="dr">Řádek z databáze, ze kterého je inicializován objekt</param>
        public AutoCategory(DataRow dr)
        {
            Id = dr["Id"].ToString();

            Color = dr["Color"].ToString();

            Name = dr["Name"].ToString();

            Description = dr["Description"].ToString();
        }

        /// <summary>
        /// Získá pole AutoCategory z daného seznamu DataRowCollection 
        /// </summary>
        /// <param name="drc">Seznam DataRowCollection, ze kterého jsou vytvořeny objekty</param>
        /// <returns>Pole objektů AutoCategory</returns>
        public static AutoCategory[] GetObjectsFromDataTable(DataRowCollection drc)
        {
            if (drc == null)
                return null;

            AutoCategory[] result = new AutoCategory[drc.Count];

            for (int index = 0; index < drc.Count; index++)
                result[index] = new AutoCategory(drc[index]);

            return result;
        }
    }
}
