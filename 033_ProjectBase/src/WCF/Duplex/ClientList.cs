/*
 * Maps client ids to callback channels for a duplex service, and every member locks the dictionary
 * while it works. Adding an id that is already present keeps the first channel. Looking up an
 * unknown id returns default(T), which is null for reference types.
 */
using System.Collections.Generic;
using System.Linq;

namespace ProjectBase.WCF.Duplex
{
    public class ClientList<T>
    {
        private Dictionary<string, T> clients;

        public ClientList()
        {
            clients = new Dictionary<string, T>();
        }

        public bool IsClientConnected(string clientId)
        {
            lock (clients)
            {
                // Scans the keys instead of calling ContainsKey, so a null id returns false
                // instead of throwing.
                return clients.Any(c => c.Key == clientId);
            }
        }

        public IEnumerable<T> GetCallbackChannels()
        {
            lock (clients)
            {
                // Copied under the lock, so later additions and removals do not change the result.
                return clients.Select(c => c.Value).ToList();
            }
        }

        public T GetCallbackChannel(string clientId)
        {
            lock (clients)
            {
                // For an unknown id, FirstOrDefault gives the default pair, whose Value is
                // default(T).
                return clients.FirstOrDefault(c => c.Key == clientId).Value;
            }
        }

        public void AddCallbackChannel(string clientId, T callbackChannel)
        {
            lock (clients)
            {
                // A duplicate id is ignored without any signal; a null id gets past this check and
                // Add then throws ArgumentNullException.
                if (!clients.Any(c => c.Key == clientId))
                {
                    clients.Add(clientId, callbackChannel);
                }
            }
        }

        public bool DeleteClient(string clientId)
        {
            lock (clients)
            {
                if (clients.Any(c => c.Key == clientId))
                {
                    return clients.Remove(clientId);
                }
                // False means the id was not registered.
                return false;
            }
        }
    }
}
