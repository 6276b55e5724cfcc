/*
 * Two static string-to-integer tables shared process-wide, which stay null until assigned.
 */
using System.Collections.Generic;

internal class DomainData
{
    internal static Dictionary<string, int> ElectionLoad;

    internal static Dictionary<string, int> JobTypeLoad;
}
