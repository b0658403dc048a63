/*
 * Holds a fixed description of one focuser model: a designator, two descriptions and a step size,
 * each set once by the constructor and then exposed read-only.
 */
namespace ASCOM.FocusLynx
{
    public class FocuserType
    {
        private string designator;
        private string description;
        private double stepSize;

        private string longDescription;


        /// <summary>
        /// No argument is checked, so null strings are stored as passed.
        /// </summary>
        public FocuserType(string _designator, string _description, double _stepSize, string _longDescription)
        {
            designator = _designator;
            description = _description;
            stepSize = _stepSize;
            longDescription = _longDescription;
        }

        public string Designator
        {
            get { return designator; }
        }

        public string Description
        {
            get { return description; }
        }

        public double StepSize
        {
            get { return stepSize; }
        }

        public string LongDescription
        {
            get { return longDescription; }
        }
    }
}
