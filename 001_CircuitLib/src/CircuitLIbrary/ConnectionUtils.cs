/*
 * Hands out start-of-parallel priorities to connections. A connection with priority 0 counts as
 * unassigned and gets one more than the list's current maximum, so each later pick gets a higher
 * number.
 */
using System.Collections.Generic;
using System.Linq;

namespace CircuitLIbrary
{
    public class ConnectionUtils
    {
        public static int MaxStartParallelPriority(List<Connection> conns)
        {
            // Enumerable.Max throws InvalidOperationException on an empty list, so callers must
            // pass at least one connection.
            return conns.Max<Connection>(x => x.IsStartParallelConnectionPriority);
        }

        public static Connection ConnectionWithMaxStartParallelPriority(List<Connection> conns)
        {
            var max = MaxStartParallelPriority(conns);
            // Find returns the first match, so ties go to the earlier connection; when nothing is
            // assigned yet, max is 0 and the first connection in the list comes back.
            return conns.Find(x => x.IsStartParallelConnectionPriority == max);
        }

        public static int SetMaxStartParallelPriority(List<Connection> conns, Connection target)
        {
            // An already assigned priority is kept; e.g. with a list maximum of 2, an unassigned
            // target gets 3.
            if(target.IsStartParallelConnectionPriority == 0)
            {
                var max = MaxStartParallelPriority(conns);
                target.IsStartParallelConnectionPriority = max + 1;
            }
            return target.IsStartParallelConnectionPriority;
        }

        /// <summary>
        /// Clears target's priority back to unassigned, so the next SetMaxStartParallelPriority gives it a new one.
        /// </summary>
        public static void SetZeroParallelPriority(List<Connection> conns, Connection target)
        {
            target.IsStartParallelConnectionPriority = 0;
        }
    }
}
