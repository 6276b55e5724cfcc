/*
 * Polls a media server's management agent over SNMP v1 and copies the answers into health state,
 * connection counts, identity fields and an audio/video configuration model. The constructor
 * parses the server's MTPC address, asks the agent for its version, and builds one variable list
 * whose contents depend on that version. RefreshSnmpInfos sends that list in a single Get request
 * and routes each returned value by its identifier. Identity strings and the version are written
 * straight onto the IXServer object, while codec and format values go into nested AudioVideoInfo
 * and EssenceVideoInfo objects whose change events set a flag. RefreshSnmpInfos returns true only
 * on a successful refresh where that flag was set or the server had been Dead.
 */
using System;
using System.Collections.Generic;
using Advise.Core.EntityInterfaces;
using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Messaging;
using System.Net;
using ProjectBase.Tools.Logging;
using Advise.Core.XServerInterfaces;
using Advise.Common.Tools.Logging;
using EXServerState = Advise.Core.XServerInterfaces.EXServerState;

namespace Advise.Logic.XServer
{
    /// <summary>
    /// If the MTPC address does not parse, the constructor returns early and leaves _server,
    /// _receiver, _vList and _info null, so RefreshSnmpInfos returns false and AVInfo returns null
    /// for the life of the instance.
    /// </summary>
    public class XServerSnmpWrapper : IXServerSnmpWrapper
    {
        /// <summary>
        /// Read for log messages; its version, addresses, serial number and name are also
        /// overwritten by the private setters below.
        /// </summary>
        private readonly IXServer _server;
        /// <summary>
        /// Passed as the timeout argument to each Messenger.Get call, so each request waits at most
        /// one second.
        /// </summary>
        private readonly int _timeout;
        private readonly VersionCode _version;
        /// <summary>
        /// Null only when the constructor returned early; it also serves as the lock object for
        /// RefreshSnmpInfos.
        /// </summary>
        private readonly IPEndPoint _receiver;
        /// <summary>
        /// Built once by the constructor and sent unchanged on every refresh; which gated
        /// identifiers it holds depends on the agent version read at construction.
        /// </summary>
        private readonly List<Variable> _vList;
        

        /// <summary>
        /// Each identifier is assigned once in the constructor and compared with the Id of every
        /// returned variable to decide where its value goes.
        /// </summary>
        private readonly ObjectIdentifier _gigabitState1;
        private readonly ObjectIdentifier _gigabitState2;
        private readonly ObjectIdentifier _maxConnections;
        private readonly ObjectIdentifier _usedConnections;
        private readonly ObjectIdentifier _multicamVersion;
        // intra config
        private readonly ObjectIdentifier _videoCodec;
        private readonly ObjectIdentifier _bitRate;
        private readonly ObjectIdentifier _videoHorRes;
        // longGop config
        private readonly ObjectIdentifier _torbetorSrvAvChnLongGopVideoCodec;
        private readonly ObjectIdentifier _torbetorSrvAvChnLongGopVideoBitrate;
        private readonly ObjectIdentifier _torbetorSrvAvChnLongGopVideoHorRes;
        // proxy config
        private readonly ObjectIdentifier _torbetorSrvAvChnLowResVideoCodec;
        private readonly ObjectIdentifier _torbetorSrvAvChnLowResVideoBitrate;
        private readonly ObjectIdentifier _torbetorSrvAvChnLowResVideoHorRes;
        private readonly ObjectIdentifier _interlaced;
        private readonly ObjectIdentifier _videoStd;
        private readonly ObjectIdentifier _dualView;


        private readonly ObjectIdentifier _gigaAddress1;
        private readonly ObjectIdentifier _gigaAddress2;
        private readonly ObjectIdentifier _serialNumber;
        private readonly ObjectIdentifier _name;


        /// <summary>
        /// Raw agent integers, cast to EXServerGigabitState only when read through GigabitState1
        /// and GigabitState2; an agent error response forces both to Down.
        /// </summary>
        private int _intGigabitState1;
        private int _intGigabitState2;
        /// <summary>
        /// Keeps the enum's default value until the first request finishes; Dead is set only by
        /// exceptions other than ErrorException.
        /// </summary>
        private EXServerState _state;

        /// <summary>
        /// Receives the codec and format values; its PropertyChanged event feeds _avInfoHasChanged.
        /// </summary>
        private readonly AudioVideoInfo _info;

        /// <summary>
        /// Set true after every fully parsed refresh and false after an ErrorException in
        /// GetAgentVersion or RefreshSnmpInfos.
        /// </summary>
        private bool _hasLatestMulticamVersion;

        // This attribute will be true when there is a change in the server configuration
        private bool _avInfoHasChanged;

        public XServerSnmpWrapper(IXServer server)
        {
            IPAddress addr;
            // TryParse accepts only a literal IPv4 or IPv6 address, so a host name ends
            // construction here with only the warning logged.
            if (!IPAddress.TryParse(server.MTPCAddress, out addr))
            {
                LoggerHelper.Logger.LogWarning(string.Format("XServerSnmpWrapper - Invalid MTPC address {0}",
                                                             server.MTPCAddress));
                return;
            }

            _server = server;
            // Port 161 is the standard SNMP agent port.
            _receiver = new IPEndPoint(addr, 161);
            // Every request uses SNMP v1 with the community string "public".
            _version = VersionCode.V1;
            _timeout = 1000;
            _vList = new List<Variable>();

            _gigabitState1 = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.2.1.1.5.2");
            _gigabitState2 = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.2.1.1.5.3");
            _maxConnections = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.2.4.2.0");
            _usedConnections = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.2.4.1.0");
            _multicamVersion = new ObjectIdentifier("1.3.6.1.4.1.5353.2.2.1.1.1.5.1");

            _videoCodec = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.3.4.1.4.1");
            _bitRate = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.3.4.1.6.1");
            _videoHorRes = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.3.4.1.19.1");
            _torbetorSrvAvChnLongGopVideoCodec = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.3.4.1.20.1");
            _torbetorSrvAvChnLongGopVideoBitrate = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.3.4.1.21.1");
            _torbetorSrvAvChnLongGopVideoHorRes = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.3.4.1.22.1");
            _torbetorSrvAvChnLowResVideoCodec = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.3.4.1.23.1");
            _torbetorSrvAvChnLowResVideoBitrate = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.3.4.1.24.1");
            _torbetorSrvAvChnLowResVideoHorRes = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.3.4.1.25.1");
            _interlaced = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.3.4.1.8.1");
            _videoStd = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.3.4.1.7.1");
            _dualView = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.3.4.1.29.1"); 

            _gigaAddress1 = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.2.1.1.2.2");
            _gigaAddress2 = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.1.2.1.1.2.3");
            _serialNumber = new ObjectIdentifier("1.3.6.1.4.1.5353.2.2.1.1.1.4.1");
            _name = new ObjectIdentifier("1.3.6.1.4.1.5353.3.2.2.3.2.0");

            // Must stay after _receiver, _version, _timeout and _server are set, since
            // GetAgentVersion uses all of them; a null result leaves every version-gated variable
            // out of _vList for good.
            Version agentVersion = GetAgentVersion();


            // The request order does not matter for parsing, because RefreshSnmpInfos matches each
            // returned variable by identifier.
            Variable var = new Variable(_gigabitState1);
            _vList.Add(var);

            var = new Variable(_gigabitState2);
            _vList.Add(var);

            var = new Variable(_maxConnections);
            _vList.Add(var);

            var = new Variable(_usedConnections);
            _vList.Add(var);

            var = new Variable(_multicamVersion);
            _vList.Add(var);

            var = new Variable(_videoCodec);
            _vList.Add(var);

            var = new Variable(_bitRate);
            _vList.Add(var);

            // The long-GOP and proxy variables are requested only from a 2.x agent with build 20
            // or higher, or a later major version. Without them those two configurations keep
            // their default values.
            if (agentVersion != null && (agentVersion.Major > 2 || agentVersion.Major == 2 && agentVersion.Build >= 20))
            {
                var = new Variable(_torbetorSrvAvChnLongGopVideoCodec);
                _vList.Add(var);

                var = new Variable(_torbetorSrvAvChnLongGopVideoBitrate);
                _vList.Add(var);

                var = new Variable(_torbetorSrvAvChnLongGopVideoHorRes);
                _vList.Add(var);

                var = new Variable(_torbetorSrvAvChnLowResVideoCodec);
                _vList.Add(var);

                var = new Variable(_torbetorSrvAvChnLowResVideoBitrate);
                _vList.Add(var);

                var = new Variable(_torbetorSrvAvChnLowResVideoHorRes);
                _vList.Add(var);     
            }

            // The dual-view variable needs build 24 or higher on a 2.x agent, or a later major
            // version. Without it, DualPlayEnabled on the intra configuration stays null.
            if (agentVersion != null && (agentVersion.Major > 2 || agentVersion.Major == 2 && agentVersion.Build >= 24))
            {
                _vList.Add(new Variable(_dualView));
            }

            var = new Variable(_interlaced);
            _vList.Add(var);

            var = new Variable(_videoStd);
            _vList.Add(var);

            // The intra horizontal resolution is requested only from a 2.x agent with build 10 or
            // higher, or a later major version.
            if (agentVersion != null && (agentVersion.Major > 2 || agentVersion.Major == 2 && agentVersion.Build >= 10))
            {
                var = new Variable(_videoHorRes);
                _vList.Add(var);
            }

            var = new Variable(_gigaAddress1);
            _vList.Add(var);

            var = new Variable(_gigaAddress2);
            _vList.Add(var);

            var = new Variable(_serialNumber);
            _vList.Add(var);

            var = new Variable(_name);
            _vList.Add(var);

            // Created last; the subscription means any real change made through its setters,
            // including those of the three nested configurations, marks the info as changed.
            _info = new AudioVideoInfo();
            _info.PropertyChanged += info_PropertyChanged;

        }

        /// <summary>
        /// Only raises the flag; RefreshSnmpInfos is the sole place that clears it.
        /// </summary>
        private void info_PropertyChanged(object sender, EventArgs e)
        {
            _avInfoHasChanged = true;
        }

        private Version GetAgentVersion()
        {
            ObjectIdentifier agent = new ObjectIdentifier("1.3.6.1.4.1.5353.2.2.2.1.0");
            Variable var = new Variable(agent);
            string vString = string.Empty;
            Version v;
            try
            {
                foreach (Variable variable in Messenger.Get(_version, _receiver, new OctetString("public"),
                                                            new List<Variable> { var }, _timeout))
                {
                    // If more than one returned entry carries the identifier, the last one wins;
                    // with no match vString stays empty and TryParse fails.
                    if (variable.Id == agent)
                    {
                        vString = variable.Data.ToString();
                    }
                }
                if (Version.TryParse(vString, out v))
                {
                    return v;
                }
            }
            catch (ErrorException)
            {
                // An agent error response leaves the server Ok but marks both links Down; nothing
                // is logged on this path.
                _state = EXServerState.Ok;
                _intGigabitState1 = (int)EXServerGigabitState.Down;
                _intGigabitState2 = (int)EXServerGigabitState.Down;
                _hasLatestMulticamVersion = false;
                
                // continue traitement, on veut le log à la seconde itération
            }
            catch (Exception ex)
            {
                // Any other failure, such as a timeout, marks the server Dead, so the next
                // successful refresh reports a change.
                _state = EXServerState.Dead;
                LoggerHelper.Logger.LogError(ex + " GetAgentVersion : error on server giga1 : " + _server.GigaAddress1 + " / giga2 : " +
                                _server.GigaAddress2 + " / MTPC : " + _server.MTPCAddress);
            }


            return null;
        }


        /// <summary>
        /// Performs one Get for all variables in _vList, updates the wrapper, the server object and
        /// the AV model, and returns true only when the AV model changed or the server came back
        /// from Dead.
        /// </summary>
        public bool RefreshSnmpInfos()
        {
            LoggerHelper.Logger.LogDebug("RefreshSnmpInfos..");

            // Both are null only when the constructor rejected the MTPC address.
            if(_vList == null || _receiver == null)
            
            {
                return false;
            }

            // These casts succeed because AudioVideoInfo's configuration properties return
            // EssenceVideoInfo instances; the setters are reachable only through the concrete
            // type.
            EssenceVideoInfo intraInfo = _info.IntraConfiguration as EssenceVideoInfo;
            EssenceVideoInfo longGopInfo = _info.LongGopConfiguration as EssenceVideoInfo;
            EssenceVideoInfo proxyInfo = _info.ProxyConfiguration as EssenceVideoInfo;

            try
            {
                // Serializes concurrent refresh calls on the same wrapper so two responses are not
                // applied at once.
                lock (_receiver)
                {
                    foreach (Variable variable in Messenger.Get(_version, _receiver, new OctetString("public"),
                                                                _vList, _timeout))
                    {
                        // The identifiers are distinct, so a variable that matches this first test
                        // matches nothing in the else-if chain that follows.
                        if (variable.Id == _gigabitState1)
                        {
                            // int.Parse throws on non-numeric data, and the general catch below
                            // then marks the server Dead. Values parsed earlier in the same
                            // response stay applied.
                            _intGigabitState1 = int.Parse(variable.Data.ToString());
                        }

                        if (variable.Id == _gigabitState2)
                        {
                            _intGigabitState2 = int.Parse(variable.Data.ToString());
                        }
                        else if (variable.Id == _usedConnections)
                        {
                            // Also moves AvailableConnections, which is derived from this value
                            // and MaxConnections.
                            UsedConnections = int.Parse(variable.Data.ToString());
                            LoggerHelper.Logger.LogDebug(" RefreshSnmpInfos : Used connections : " +
                                                         UsedConnections);
                        }
                        else if (variable.Id == _maxConnections)
                        {
                            MaxConnections = int.Parse(variable.Data.ToString());
                        }
                        else if (variable.Id == _multicamVersion)
                        {
                            Version version;

                            // Unparsable text keeps the previous version on the server object.
                            if (Version.TryParse(variable.Data.ToString(), out version))
                            {
                                MulticamVersion = version;
                            }
                        }
                        else if (variable.Id == _videoCodec)
                        {
                            // The setters raise PropertyChanged only when the value differs, so
                            // reading the same configuration again does not set the change flag.
                            intraInfo.VideoCodec = int.Parse(variable.Data.ToString());
                        }
                        else if (variable.Id == _bitRate)
                        {
                            intraInfo.BitRate = int.Parse(variable.Data.ToString());
                        }
                        else if (variable.Id == _videoHorRes)
                        {
                            intraInfo.VideoHorRes = int.Parse(variable.Data.ToString());
                        }
                        else if (variable.Id == _dualView)
                        {
                            // Only 2 and 3 map to true and false; any other number stores null.
                            intraInfo.DualPlayEnabled = ParseSnmpBool(variable.Data.ToString());
                        }
                        else if (variable.Id == _torbetorSrvAvChnLongGopVideoCodec)
                        {
                            longGopInfo.VideoCodec = int.Parse(variable.Data.ToString());
                        }
                        else if (variable.Id == _torbetorSrvAvChnLongGopVideoBitrate)
                        {
                            longGopInfo.BitRate = int.Parse(variable.Data.ToString());
                        }
                        else if (variable.Id == _torbetorSrvAvChnLongGopVideoHorRes)
                        {
                            longGopInfo.VideoHorRes = int.Parse(variable.Data.ToString());
                        }
                        else if (variable.Id == _torbetorSrvAvChnLowResVideoCodec)
                        {
                            proxyInfo.VideoCodec = int.Parse(variable.Data.ToString());
                        }
                        else if (variable.Id == _torbetorSrvAvChnLowResVideoBitrate)
                        {
                            proxyInfo.BitRate = int.Parse(variable.Data.ToString());
                        }
                        else if (variable.Id == _torbetorSrvAvChnLowResVideoHorRes)
                        {
                            proxyInfo.VideoHorRes = int.Parse(variable.Data.ToString());
                        }
                        else if (variable.Id == _interlaced)
                        {
                            _info.Interlaced = ParseSnmpBool(variable.Data.ToString());
                        }
                        else if (variable.Id == _videoStd)
                        {
                            // Maps the agent's numeric video standard code; codes outside 2 to 6
                            // become Unknown.
                            _info.VideoResolution = ParseVideoResolution(variable.Data.ToString());
                        }
                        else if (variable.Id == _gigaAddress1)
                        {
                            // The setter strips trailing NUL characters and stores the result on
                            // the server object.
                            GigaAddress1 = variable.Data.ToString();
                        }
                        else if (variable.Id == _gigaAddress2)
                        {
                            GigaAddress2 = variable.Data.ToString();
                        }
                        else if (variable.Id == _serialNumber)
                        {
                            SerialNumber = variable.Data.ToString();
                        }
                        else if (variable.Id == _name)
                        {
                            Name = variable.Data.ToString();
                        }
                    }

                    // Reached only after every returned variable has been parsed without an
                    // exception.
                    LastRefreshTime = DateTime.Now;
                    _hasLatestMulticamVersion = true;


                    // Coming back from Dead is treated as a configuration change so the caller
                    // republishes the data.
                    if (_state == EXServerState.Dead)
                    {
                        _avInfoHasChanged = true;
                    }

                    _state = EXServerState.Ok;


                    // The flag is cleared only here, so a change seen during a failed refresh is
                    // still reported by the next successful one.
                    if (_avInfoHasChanged)
                    {
                        _avInfoHasChanged = false;
                        return true;
                    }
                }
            }
            catch (ErrorException)
            {
                _state = EXServerState.Ok;
                _intGigabitState1 = (int)EXServerGigabitState.Down;
                _intGigabitState2 = (int)EXServerGigabitState.Down;
                _hasLatestMulticamVersion = false;

                LoggerHelper.Logger.LogError(
                    "Can't get snmp info for this server - Error on server giga1 : " + _server.GigaAddress1 +
                    " / giga2 : " + _server.GigaAddress2 + " / MTPC : " + _server.MTPCAddress);
            }
            catch (Exception ex)
            {
                _state = EXServerState.Dead;
                LoggerHelper.Logger.LogError(ex + " Error on server giga1 : " + _server.GigaAddress1 + " / giga2 : " +
                                      _server.GigaAddress2 + " / MTPC : " + _server.MTPCAddress);
            }

            // Reached when nothing changed, after either kind of exception, or when the
            // constructor returned early.
            return false;


        }
        /// <summary>
        /// Reflects the outcome of the latest GetAgentVersion or RefreshSnmpInfos call.
        /// </summary>
        public EXServerState State { get { return _state; } }

        public EXServerGigabitState GigabitState1 { get { return (EXServerGigabitState)_intGigabitState1; } }
        public EXServerGigabitState GigabitState2 { get { return (EXServerGigabitState)_intGigabitState2; } }
        public bool HasLatestMulticamVersion { get { return _hasLatestMulticamVersion; } }

        public int UsedConnections { get; private set; }
        public int MaxConnections { get; private set; }
        /// <summary>
        /// Derived on each read. Example: MaxConnections 8 and UsedConnections 3 give 5; before the
        /// first refresh both are 0, giving 0.
        /// </summary>
        public int AvailableConnections { get { return MaxConnections - UsedConnections; } }

        /// <summary>
        /// Exposes the live model that refreshes mutate, so readers see later updates through the
        /// same reference.
        /// </summary>
        public IAudioVideoInfo AVInfo { get { return _info; } }

        public DateTime LastRefreshTime { get; private set; }
        /// <summary>
        /// Backed by the server's IVersion, so the value is visible to every holder of that server
        /// object.
        /// </summary>
        public Version MulticamVersion
        {
            get { return _server.IVersion; }
            private set { _server.IVersion = value; }
        }

        public string GigaAddress1
        {
            get { return _server.GigaAddress1; }
            private set { _server.GigaAddress1 = value.TrimEnd(new char[] { '\0' }); }
        }
        public string GigaAddress2
        {
            get { return _server.GigaAddress2; }
            private set { _server.GigaAddress2 = value.TrimEnd(new char[] { '\0' }); }
        }
        public string SerialNumber
        {
            get { return _server.SerialNumber; }
            private set { _server.SerialNumber = value.TrimEnd(new char[] { '\0' }); }
        }
        public string Name
        {
            get { return _server.Name; }
            private set { _server.Name = value.TrimEnd(new char[] { '\0' }); }
        }

        /// <summary>
        /// Maps the agent's integer truth values: 2 gives true, 3 gives false, and any other number
        /// gives null. Non-numeric text throws from int.Parse, and the caller treats that as a
        /// failed refresh.
        /// </summary>
        private bool? ParseSnmpBool(string value)
        {
            int res = int.Parse(value);
            switch (res)
            {
                case 2:
                    return true;
                case 3:
                    return false;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts the agent's video standard code: 2 is F720, 3 is Ntsc, 4 is Pal, 5 is HD1080, 6
        /// is HD720, and anything else is Unknown. Non-numeric text throws from int.Parse.
        /// </summary>
        private EVideoResolution ParseVideoResolution(string value)
        {
            int res = int.Parse(value);
            switch (res)
            {
                case 2:
                    return EVideoResolution.F720;
                case 3:
                    return EVideoResolution.Ntsc;
                case 4:
                    return EVideoResolution.Pal;
                case 5:
                    return EVideoResolution.HD1080;
                case 6:
                    return EVideoResolution.HD720;
                default:
                    return EVideoResolution.Unknown;
            }
        }

        /// <summary>
        /// Holds one encoding configuration; each setter raises PropertyChanged only when the
        /// stored value actually changes.
        /// </summary>
        public class EssenceVideoInfo : IEssenceVideoInfo
        {
            private int _videoCodec;
            private bool? _dualPlayEnabled;
            private int _bitRate;
            private int _horizRes;

            public event EventHandler<EventArgs> PropertyChanged;

            /// <summary>
            /// Raised with this instance as sender; AudioVideoInfo forwards it.
            /// </summary>
            private void OnPropertyChanged()
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, EventArgs.Empty);
                }
            }

            public int VideoCodec
            {
                get { return _videoCodec; }
                set
                {
                    if (_videoCodec != value)
                    {
                        _videoCodec = value;
                        OnPropertyChanged();
                    }
                }
            }

            public int BitRate
            {
                get { return _bitRate; }
                set
                {
                    if (_bitRate != value)
                    {
                        _bitRate = value;
                        OnPropertyChanged();
                    }
                }
            }
            public int VideoHorRes
            {
                get { return _horizRes; }
                set
                {
                    if (_horizRes != value)
                    {
                        _horizRes = value;
                        OnPropertyChanged();
                    }
                }
            }

            public bool? DualPlayEnabled
            {
                get { return _dualPlayEnabled; }
                set
                {
                    // The nullable comparison treats null and false as different, so a value that
                    // becomes known for the first time raises the event.
                    if (_dualPlayEnabled != value)
                    {
                        _dualPlayEnabled = value;
                        OnPropertyChanged();
                    }
                }
            }



        }

        /// <summary>
        /// Groups the intra, long-GOP and proxy configurations with the interlace and standard
        /// settings, and re-raises every nested change as its own PropertyChanged event.
        /// </summary>
        public class AudioVideoInfo : IAudioVideoInfo
        {
            public event EventHandler<EventArgs> PropertyChanged;

            private void OnPropertyChanged()
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Handler for the nested configurations; it drops their sender and raises the event
            /// with this object as sender, so subscribers see one source.
            /// </summary>
            private void OnPropertyChanged(object o, EventArgs e)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, EventArgs.Empty);
                }
            }



            private EssenceVideoInfo _intra;
            private EssenceVideoInfo _longGop;
            private EssenceVideoInfo _proxy;
            private bool? _interlaced;
            private EVideoResolution _videoStd;

            /// <summary>
            /// Each configuration exists from construction and is subscribed once, so the three
            /// configuration properties are never null.
            /// </summary>
            public AudioVideoInfo()
            {
                _intra = new EssenceVideoInfo();
                _intra.PropertyChanged += OnPropertyChanged;

                _longGop = new EssenceVideoInfo();
                _longGop.PropertyChanged += OnPropertyChanged;

                _proxy = new EssenceVideoInfo();
                _proxy.PropertyChanged += OnPropertyChanged;
            }

            /// <summary>
            /// Exposed through the read-only interface; RefreshSnmpInfos casts back to
            /// EssenceVideoInfo to write.
            /// </summary>
            public IEssenceVideoInfo IntraConfiguration
            {
                get { return _intra; }
            }

            public IEssenceVideoInfo LongGopConfiguration
            {
                get { return _longGop; }
            }


            public IEssenceVideoInfo ProxyConfiguration
            {
                get { return _proxy; }
            }


            /// <summary>
            /// Null until a refresh returns 2 or 3 for the interlace variable.
            /// </summary>
            public bool? Interlaced
            {
                get { return _interlaced; }
                set
                {
                    if (_interlaced != value)
                    {
                        _interlaced = value;
                        OnPropertyChanged();
                    }
                }
            }
            /// <summary>
            /// Keeps the enum's default value until the first refresh that returns the video
            /// standard variable.
            /// </summary>
            public EVideoResolution VideoResolution
            {
                get { return _videoStd; }
                set
                {
                    if (_videoStd != value)
                    {
                        _videoStd = value;
                        OnPropertyChanged();
                    }
                }
            }
        }

    }
}
