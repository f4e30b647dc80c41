using System; 

namespace Pharma.Entities
{
    /// <summary>
    /// Exception thrown when a movement leads to negative stock. 
    /// </summary>
    public class InvalidStockMovementException : Exception
    {
        /// <summary>
        /// The message is fixed and no movement details are carried.
        /// </summary>
        public InvalidStockMovementException()
            : base("The movement leads to invalid stock state")
        {
        }
    }
}
