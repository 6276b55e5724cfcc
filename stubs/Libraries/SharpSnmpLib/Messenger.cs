// Stand-in for Lextm.SharpSnmpLib.Messaging (SNMP library, not served on NuGet): a real SNMP v1
// GetRequest/GetResponse exchange over UDP, just the members 011 XServerSnmpWrapper uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Lextm.SharpSnmpLib.Messaging
{
    /// <summary>
    /// The agent answered with an error status (e.g. noSuchName for an unknown object).
    /// </summary>
    public class ErrorException : Exception
    {
        public ErrorException(string message) : base(message)
        {
        }
    }

    public static class Messenger
    {
        private static readonly Random RequestIds = new Random();

        /// <summary>
        /// Sends one GetRequest for <paramref name="variables"/> and returns the variables of the
        /// response. Throws <see cref="ErrorException"/> on an error status and
        /// <see cref="TimeoutException"/> when no response comes within <paramref name="timeout"/> ms.
        /// </summary>
        public static IList<Variable> Get(VersionCode version, IPEndPoint endpoint, OctetString community, IList<Variable> variables, int timeout)
        {
            int requestId;
            lock (RequestIds)
            {
                requestId = RequestIds.Next(1, int.MaxValue);
            }
            var bindings = variables.Select(v => Ber.Tlv(Ber.Sequence, Ber.ObjectId(v.Id.Ids), Ber.Tlv(Ber.Null))).ToArray();
            var request = Ber.Tlv(Ber.Sequence, Ber.Int((int)version), Ber.Tlv(Ber.Octets, community.Raw),
                Ber.Tlv(Ber.GetRequest, Ber.Int(requestId), Ber.Int(0), Ber.Int(0), Ber.Tlv(Ber.Sequence, bindings)));

            using (var udp = new UdpClient(endpoint.AddressFamily))
            {
                udp.Client.ReceiveTimeout = timeout;
                udp.Send(request, request.Length, endpoint);
                while (true)
                {
                    byte[] response;
                    try
                    {
                        var from = new IPEndPoint(IPAddress.Any, 0);
                        response = udp.Receive(ref from);
                    }
                    catch (SocketException e) when (e.SocketErrorCode == SocketError.TimedOut || e.SocketErrorCode == SocketError.WouldBlock)
                    {
                        throw new TimeoutException(string.Format("No SNMP response from {0} within {1} ms", endpoint, timeout));
                    }

                    int pos = 0;
                    byte tag;
                    var message = Ber.Items(Ber.Read(response, ref pos, out tag));
                    var pdu = Ber.Items(message[2].Value);
                    if (message[2].Key != Ber.GetResponse || Ber.ToInt(pdu[0].Value) != requestId)
                    {
                        continue;
                    }
                    var errorStatus = Ber.ToInt(pdu[1].Value);
                    if (errorStatus != 0)
                    {
                        throw new ErrorException(string.Format("SNMP error status {0} at index {1} from {2}", errorStatus, Ber.ToInt(pdu[2].Value), endpoint));
                    }
                    return Ber.Items(pdu[3].Value).Select(b => ToVariable(Ber.Items(b.Value))).ToList();
                }
            }
        }

        private static Variable ToVariable(List<KeyValuePair<byte, byte[]>> binding)
        {
            var id = new ObjectIdentifier(Ber.ToObjectId(binding[0].Value));
            var value = binding[1];
            switch (value.Key)
            {
                case Ber.Octets:
                    return new Variable(id, new OctetString(value.Value));
                case Ber.Oid:
                    return new Variable(id, new ObjectIdentifier(Ber.ToObjectId(value.Value)));
                case Ber.Null:
                    return new Variable(id, new Null());
                default:
                    // INTEGER and the application integers (Counter32, Gauge32, TimeTicks).
                    return new Variable(id, new Integer32(Ber.ToInt(value.Value)));
            }
        }
    }
}
