// Stand-in for a video server's SNMP agent (the device side that 011 XServerSnmpWrapper polls): an
// SNMP v1 agent on UDP port 161 of a loopback address, answering GetRequests from values in a file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Lextm.SharpSnmpLib;

namespace Stubs.Servers.Snmp
{
    /// <summary>
    /// Answers SNMP v1 GetRequests with the values of one server's &lt;Snmp&gt; element:
    /// &lt;Value oid="1.3.6..." type="Integer"&gt;8&lt;/Value&gt; (type omitted: octet string). A request
    /// naming an unknown object gets error status noSuchName (2); a wrong community gets no answer.
    /// </summary>
    public sealed class SnmpAgent : IDisposable
    {
        private const int NoSuchName = 2;

        private readonly UdpClient _socket;
        private readonly string _community;
        private readonly Dictionary<string, XElement> _values;
        private readonly Thread _thread;

        public SnmpAgent(IPEndPoint endpoint, XElement snmp)
        {
            _community = (string)snmp.Attribute("community") ?? "public";
            _values = snmp.Elements("Value").ToDictionary(v => (string)v.Attribute("oid"));
            _socket = new UdpClient(endpoint);
            _thread = new Thread(Run) { IsBackground = true, Name = "SNMP agent " + endpoint };
            _thread.Start();
        }

        /// <summary>
        /// Starts one agent on port 161 of the address of each &lt;Server&gt; with an &lt;Snmp&gt;
        /// element in the video servers file.
        /// </summary>
        public static List<SnmpAgent> StartAll(string videoServersFile)
        {
            return XDocument.Load(videoServersFile).Root.Elements("Server")
                .Where(s => s.Element("Snmp") != null)
                .Select(s => new SnmpAgent(new IPEndPoint(IPAddress.Parse((string)s.Attribute("address")), 161), s.Element("Snmp")))
                .ToList();
        }

        private void Run()
        {
            try
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    var request = _socket.Receive(ref from);
                    var response = Answer(request);
                    if (response != null)
                    {
                        _socket.Send(response, response.Length, from);
                    }
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private byte[] Answer(byte[] request)
        {
            int pos = 0;
            byte tag;
            var message = Ber.Items(Ber.Read(request, ref pos, out tag));
            if (Ber.ToInt(message[0].Value) != (int)VersionCode.V1 || Encoding.UTF8.GetString(message[1].Value) != _community
                || message[2].Key != Ber.GetRequest)
            {
                return null;
            }
            var pdu = Ber.Items(message[2].Value);
            var requested = Ber.Items(pdu[3].Value).Select(b => Ber.Items(b.Value)[0].Value).ToList();

            var errorIndex = 0;
            var bindings = new List<byte[]>();
            for (var i = 0; i < requested.Count; i++)
            {
                XElement value;
                if (!_values.TryGetValue(string.Join(".", Ber.ToObjectId(requested[i])), out value))
                {
                    errorIndex = i + 1;
                    break;
                }
                var data = (string)value.Attribute("type") == "Integer" ? Ber.Int(int.Parse(value.Value)) : Ber.Tlv(Ber.Octets, Encoding.UTF8.GetBytes(value.Value));
                bindings.Add(Ber.Tlv(Ber.Sequence, Ber.Tlv(Ber.Oid, requested[i]), data));
            }
            if (errorIndex > 0)
            {
                // v1 answers an error with the request's own bindings.
                bindings = requested.Select(id => Ber.Tlv(Ber.Sequence, Ber.Tlv(Ber.Oid, id), Ber.Tlv(Ber.Null))).ToList();
            }
            return Ber.Tlv(Ber.Sequence, Ber.Int((int)VersionCode.V1), Ber.Tlv(Ber.Octets, message[1].Value),
                Ber.Tlv(Ber.GetResponse, Ber.Tlv(Ber.Integer, pdu[0].Value), Ber.Int(errorIndex > 0 ? NoSuchName : 0), Ber.Int(errorIndex),
                    Ber.Tlv(Ber.Sequence, bindings.ToArray())));
        }

        public void Dispose()
        {
            _socket.Close();
            _thread.Join(1000);
        }
    }
}
