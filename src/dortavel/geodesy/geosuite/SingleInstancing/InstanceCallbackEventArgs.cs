using System;

namespace dortavel.geodesy.geosuite.SingleInstancing
{
    /// <summary>
    /// What a later start of the program hands to the running instance: its command line arguments.
    /// </summary>
    public class InstanceCallbackEventArgs : EventArgs
    {
        private readonly string[] _commandLineArgs;

        public InstanceCallbackEventArgs(string[] commandLineArgs)
        {
            _commandLineArgs = commandLineArgs;
        }

        /// <summary>
        /// The arguments of the later start, without the program path; files are given with full paths.
        /// </summary>
        public string[] CommandLineArgs
        {
            get { return _commandLineArgs; }
        }
    }
}
