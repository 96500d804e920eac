using System;
using DalnoVio.Core;

namespace DalnoVio
{
    public partial class App
    {
        /// <summary>
        /// Loads node.dll from the program's folder (so MBApi binds to it) and starts the engine.
        /// </summary>
        private bool Initialize()
        {
            string nodeDllPath = GetNodeDllPath();
            if (nodeDllPath == null)
            {
                Logging.Error("node.dll Not Found!");
                return false;
            }
            _mNodeDllModuleHandle = LoadLibrary(nodeDllPath);
            if (_mNodeDllModuleHandle == IntPtr.Zero)
            {
                Logging.Error("Load node.dll Failed! path=" + nodeDllPath);
                return false;
            }
            MBApi.wkeInitialize();
            return true;
        }
    }
}
