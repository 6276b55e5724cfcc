/*
 * Plain data holder that GetServer fills with a server's state and version.
 */
using System;
using Advise.Core.Logic.Services;

namespace Advise.Logic.Linx
{
    public class Server : IServer
    {
        public EServerState State { get; set; }
        public Version MulticamVersion { get; set; }
    }
}
