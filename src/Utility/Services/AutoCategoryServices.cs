/*
 * Refreshes automatic contact categories from plugin assemblies and reads the categories of a
 * contact. UpdateAutoCategory loads each DLL in the plugins folder and instantiates each of its
 * types. For each IAutoCategoryRobot it writes the category, clears the category's old contact
 * links and stores the contacts the plugin returns. All of this goes through the thin wrappers
 * that forward to AutoCategoryDataLayer. Failures are logged through a log4net logger created and
 * configured on first use, and a failing type or file does not stop the rest.
 */
using System;

using System.IO;

using System.Data;

using System.Reflection;

using Utility.DataLayer;

using Utility.Entities;

using log4net;


namespace Utility.Services
{

    /// <summary>
    /// Reprezentuje služby pro práci s třídou AutoCategory.
    /// </summary>
    public class AutoCategoryServices
    {
        /// <summary>
        /// Cached logger. It stays null until the Log getter first runs.
        /// </summary>
        private static ILog _Log = null;

        /// <summary>
        /// Vrací referenci na instanci utility log4net.
        /// </summary>
        public static ILog Log
        {
            // The first access creates the logger and configures log4net for this assembly's
            // repository. Later accesses return the cached instance without configuring again.
            get
            {
                if (_Log != null)
                    return _Log;

                _Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

                log4net.Repository.ILoggerRepository objRepository;

                objRepository = log4net.LogManager.GetLoggerRepository(MethodBase.GetCurrentMethod().DeclaringType.Assembly);

                log4net.Config.DOMConfigurator.Configure(objRepository);

                return _Log;
            }
        }

        /// <summary>
        /// Získá pole Categories pro daný záznam kontaktu
        /// </summary>
        /// <param name="id">Identifikátor kontaktu, pro který mají být Categories získány</param>
        /// <returns>Pole objektů Categories pro daný identifikátor</returns>
        public static AutoCategory[] GetAutoCategoryForContact(Guid id)
        {
            // A failing query throws out of the data layer, and an empty result becomes an empty
            // array.
            DataRowCollection drc = AutoCategoryDataLayer.GetAutoCategoryForContact(id);

            AutoCategory[] ac = AutoCategory.GetObjectsFromDataTable(drc);

            return ac;
        }


        /// <summary>
        /// Aktualizuje tabulky UTL_AutoCategory a UTL_AutoCategoryCRM na základě fyzických DLL souborů nacházejících se adresáři
        /// </summary>
        public static void UpdateAutoCategory()
        {
            // "plugins" is resolved against the current working directory. GetFiles throws if that
            // folder is missing, and that exception is not caught in this method.
            string[] files = Directory.GetFiles(Path.GetFullPath("plugins"), "*.dll");

            foreach (string file in files)
            {
                Console.WriteLine("Zpracovávám soubor " + Path.GetFileName(file) + "...");

                try
                {
                    // Errors while loading the file or reading its types are caught per file
                    // below, so a DLL that cannot be loaded is logged and the next file is still
                    // processed.
                    Assembly asb = Assembly.LoadFile(file);

                    Type[] types = asb.GetTypes();

                    foreach (Type type in types)
                    {
                        try
                        {
                            // Every type is instantiated, not only plugin types. A type that
                            // cannot be created, for example one without a public parameterless
                            // constructor, throws here and is logged under its type name and
                            // skipped.
                            System.Object obj = Activator.CreateInstance(type);

                            if (obj is IAutoCategoryRobot)
                            {
                                IAutoCategoryRobot acr = obj as IAutoCategoryRobot;

                                Console.WriteLine("  Aktualizace kategorie: " + acr.Name);

                                // The category id joins the full type name and the DLL file name,
                                // for example "Robots.Vip,robots.dll", so the same class in two
                                // files gives two categories.
                                string id = type.FullName + "," + Path.GetFileName(file);

                                AutoCategory ac = new AutoCategory(id, acr);

                                //vytvoř samotnou kategorii v tabulce UTL_AutoCategory
                               
                                CreateAutoCategory(ac);

                                // GetContact runs after the category row is written but before the
                                // old links are deleted, so if the plugin throws, the category
                                // keeps its previous contacts.
                                Guid[] ret = acr.GetContact();


                                //před přiřazením je vhodné vymazat všechny vazby kategorie v UTL_AutoCataegotyCRM
                                DeleteAllAutoCategory(id);


                                // When the plugin returns null, the category is left with no
                                // contacts, and the count printed below is 0.
                                if (ret != null)
                                {
                                    foreach (Guid contactId in ret)
                                        //uloz kategorii v tabulce UTL_AutoCategoryCRM
                                        SetAutoCategory(contactId, id);

                                    
                                }

                                Console.WriteLine("  - označeno kontaktů: " + (ret != null ? ret.Length : 0));
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Při aktualizaci kategorie (třída: " + type.Name + ") došlo k chybě", ex);
                        }
                    }

                }
                catch (Exception ex)
                {
                    Log.Error("Při zpracování souboru " + file + " došlo k chybě", ex);
                }

            }
        }


        /// <summary>
        /// These wrappers forward to AutoCategoryDataLayer unchanged and let its exceptions
        /// through.
        /// </summary>
        public static void CreateAutoCategory(AutoCategory ac)
        {
            AutoCategoryDataLayer.CreateAutoCategory(ac);
        }

        public static void SetAutoCategory(Guid idContact, string idCategory)
        {
            AutoCategoryDataLayer.SetAutoCategory(idContact, idCategory);
        }

        public static void DeleteAllAutoCategory(string id)
        {
            AutoCategoryDataLayer.DeleteAllAutoCategory(id);
        }
    }
}
