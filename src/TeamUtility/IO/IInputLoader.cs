/*
 * Load and save contracts for a list of InputConfiguration plus a default configuration string.
 */
using System.Collections.Generic;

namespace TeamUtility.IO
{
    public interface IInputLoader
    {
        /// <summary>
        /// Both the list and the default string come back through out parameters.
        /// </summary>
        void Load(out List<InputConfiguration> inputConfigurations, out string defaultConfig);
        InputConfiguration LoadSelective(string inputConfigName);
    }

    public interface IInputSaver
    {
        void Save(List<InputConfiguration> inputConfigurations, string defaultConfiguration);
    }
}
