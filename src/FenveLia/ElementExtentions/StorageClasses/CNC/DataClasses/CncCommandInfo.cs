/*
 * Holds one CNC command entry: the command value, its code text, a dimension measured from the
 * start or end, a length and a tolerance, all as settable properties for other code to read and
 * fill in. Each property reads or writes its own backing field directly, with no checks or
 * conversion.
 */
using System.ComponentModel;

namespace FenveLia.ElementExtentions.StorageClasses.CNC.DataClasses
{
    public class CncCommandInfo : INotifyPropertyChanged
    {
        private CncCommand command;

        private double commandLength;

        private double dimensionFromStartEnd;
        private double commandTolerance;
        /// <summary>
        /// Starts as an empty string rather than null, so an instance made with the parameterless
        /// constructor still returns text from CommandCode.
        /// </summary>
        private string commandCode = "";

        public CncCommandInfo()
        {

        }

        /// <summary>
        /// The last three parameters are all doubles (dimension, then length, then tolerance), so
        /// passing them in the wrong order still compiles.
        /// </summary>
        public CncCommandInfo(CncCommand command, string commandCode, double dimensionFromStartEnd, double commandLength,double commandTolerance)
        {
            this.command = command;
            this.commandCode = commandCode;
            this.dimensionFromStartEnd = dimensionFromStartEnd;
            this.commandLength = commandLength;
            this.commandTolerance = commandTolerance;
        }

        public CncCommand Command
        {
            get { return command; }
            set { command = value; }
        }

        public string CommandCode
        {
            get { return commandCode; }
            set { commandCode = value; }
        }

        public double DimensionFromStartEnd
        {
            get
            {
                return dimensionFromStartEnd;
            }
            set
            {
                dimensionFromStartEnd = value;
            }
        }

        public double CommandTolerance
        {
            get
            {
                return commandTolerance;
            }
            set { commandTolerance = value; }
        }

        public double CommandLength
        {
            get
            {
                return commandLength;
            }
            set
            {
                commandLength = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
