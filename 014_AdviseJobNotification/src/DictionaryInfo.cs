/*
 * Copies the key/value pairs of an Entry array into a string dictionary exposed through Infos,
 * skipping null entries; a repeated key makes Dictionary.Add throw from the constructor.
 */
using System.Collections.Generic;
using torbetor.services.notification;

using ProjectBase.Tools.Logging;

namespace Advise.JobNotification
{
	public class DictionaryInfo : Info
	{
		private Dictionary<string, string> dict;
		
		public DictionaryInfo(Entry[] infos, Logger logger):
			base(infos, logger)
		{
			this.dict = new Dictionary<string, string>();
			
			foreach (Entry entry	in infos)
			{
				if (entry == null)
					continue;
				this.dict.Add(entry.Key, entry.Value);
			}
		}
		
		public Dictionary<string, string> Infos
		{
			get
			{
				return this.dict;
			}
		}
	}
}
