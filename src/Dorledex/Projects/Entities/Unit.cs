/*
 * Stores a unit's name, starting from a preset default that the Name setter replaces without any
 * checks.
 */
using System.Xml.Serialization;

using ObjectsGalaxy.Utils.Exchange.Xml;

namespace Dorledex.Projects.Entities
{
public class Unit : IUnit
    {
        /// <summary>
        /// Protected, so subclasses can change the default directly.
        /// </summary>
        protected string name = "hodina";

        public Unit()
        {
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
    }
}
