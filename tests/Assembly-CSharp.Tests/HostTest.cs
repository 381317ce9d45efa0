using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // Every test starts from an empty scene, fresh PlayerPrefs and the login server on this machine.
    [CollectionDefinition("Host", DisableParallelization = true)]
    public class HostCollection { }

    [Collection("Host")]
    public abstract class HostTest
    {
        protected HostTest()
        {
            Host.Reset();
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
            Environment.SetEnvironmentVariable("LOGIN_SERVER_ADDRESS", "127.0.0.1:4530");
        }
    }
}
