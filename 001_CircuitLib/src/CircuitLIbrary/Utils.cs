using System.Collections.Generic;
using System.Linq;
using System.Text;
using CircuitLib;

namespace CircuitLIbrary
{
    public class Utils
    {
        /// <summary>
        /// When only one end's element has its polarity set, the wire's other cleat gets the opposite
        /// polarity and that element's other cleat the opposite again, so current passes through it.
        /// </summary>
        public static void NormalizeCleat(Connection conn)
        {
            if(conn.A.Element.CleatSetted == conn.B.Element.CleatSetted)
            {
                return;
            }
            var setted = conn.A.Element.CleatSetted ? conn.A : conn.B;
            var other = conn.OtherElementInfo(setted.Element);
            var status = setted.Cleat.Status == Element.Cleat.CleatStatus.POSITIVE ? Element.Cleat.CleatStatus.NEGATIVE : Element.Cleat.CleatStatus.POSITIVE;
            other.Cleat.Status = status;
            other.Element.GetOtherCleat(other.Cleat).Status = status == Element.Cleat.CleatStatus.POSITIVE ? Element.Cleat.CleatStatus.NEGATIVE : Element.Cleat.CleatStatus.POSITIVE;
        }

        // Получить список связей, соединенных с конкретным элементом.
        public static List<Connection> ConnectionsForElement(List<Connection> conns, Element a)
        {
            // Matches by element reference on either end, regardless of cleat.
            return conns.FindAll(x => x.InfoByElement(a) != null);
        }

        // Выдать список тех элементов, что соединяются в данную исходную точку с одной стороны.
        // Мы можем получить на выходе либо ключ, либо амперметр.
        public static List<Connection> OutputConnectionsForElement(List<Connection> conns, Element a)
        {
            var consumers = ConnectionsForElement(conns, a);

            // Ищем те связи, где наш элемент не является положительным полюсом.
            foreach(var connection in consumers.ToArray().Where(connection => connection.InfoByElement(a).Cleat.Status != Element.Cleat.CleatStatus.POSITIVE))
            {
                consumers.Remove(connection);
            }

            return consumers;
        }

        // Выдать список тех элементов, что соединяются в данную исходную точку с одной стороны.
        // Мы можем получить на выходе либо ключ, либо амперметр.
        public static List<Connection> InputConnectionsForElement(List<Connection> conns, Element a)
        {
            var sources = ConnectionsForElement(conns, a);

            // Ищем те связи, где наш элемент не является отрицательным полюсом.
            foreach(var connection in sources.ToArray().Where(connection => connection.InfoByElement(a).Cleat.Status != Element.Cleat.CleatStatus.NEGATIVE))
            {
                sources.Remove(connection);
            }

            return sources;
        }

        public static bool IsBatteryExist(List<Connection> conns, out Connection outputConn)
        {
            // Only the A side is checked for a Battery; links with the battery on B are not found.
            var batteries = conns.FindAll(x => x.A.Element is Battery);
            if(batteries.Count > 0)
            {
                if(batteries.Count == 1)
                {
                    outputConn = batteries[0];
                }
                else
                {
                    // With several, prefer a link whose Source is the battery, else the first
                    // found.
                    var battery = batteries.Find(x => x.Source.Element is Battery);
                    outputConn = battery == null ? batteries[0] : battery;
                }
                return true;
            }
            else
            {
                outputConn = null;
                return false;
            }
        }

        /// <summary>
        /// Both links must form an unbranched chain: a's consumer has only b going out, b's source
        /// has only a coming in, and b's consumer has only b coming in.
        /// </summary>
        public static bool IsTwoConnectionSerial(List<Connection> conns, Connection a, Connection b)
        {
            if(a == null)
            {
                return false;
            }

            if(b == null)
            {
                return false;
            }

            // a не находится позади b.
            if(!a.Before(b))
            {
                return false;
            }

            // Если у потребителя a есть еще хоть один выход, то она последовательно не может быть соеденена.
            var output = OutputConnectionsForElement(conns, a.Consumer.Element);
            if(output.Count != 1)
            {
                return false;
            }
            if(output[0] != b)
            {
                return false;
            }

            // Если у источника b есть еще хоть один выход, то она последовательно не может быть соеденена.
            var input = InputConnectionsForElement(conns, b.Source.Element);
            if(input.Count != 1)
            {
                return false;
            }
            if(input[0] != a)
            {
                return false;
            }

            // Если у потребителя b еище есть еще хоть один вход, то она последовательно не может быть соеденена.
            var input2 = InputConnectionsForElement(conns, b.Consumer.Element);
            if(input2.Count != 1)
            {
                return false;
            }
            if(input2[0] != b)
            {
                return false;
            }

            return true;
        }

        // Установить параметр прохождения (разрешено или нельзя на связи должно быть прохождение.
        public static void SetAllPassStatus(List<Connection> conns, bool status)
        {
            foreach(var connection in conns)
            {
                connection.MarkAsPassed = status;
                // Also clears parallel priorities, so a new pass assigns them from 1 again.
                connection.IsStartParallelConnectionPriority = 0;
            }
        }

        public static string ConnectionsToString(List<Connection> conns)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[ ");
            foreach(var connection in conns)
            {
                sb.Append(connection.Name);
            }
            sb.Append("]");
            return sb.ToString();
        }

        // Получить все элементы.
        public static List<Element> Elements(List<Connection> conns)
        {
            var lst = new List<Element>();
            foreach(var connection in conns)
            {
                // Composite elements are flattened, so nested parts and the composite itself are
                // all listed.
                lst = GetChild(connection.Source.Element, lst);
                lst = GetChild(connection.Consumer.Element, lst);
            }
            return lst;
        }

        public static List<Element> GetChild(Element elm, List<Element> container)
        {
            // Works on a copy, so the caller's list is never changed; callers must use the
            // returned list.
            var cloneContainer = new List<Element>(container);
            if(elm is SerialElement)
            {
                var se = (SerialElement)elm;
                cloneContainer = GetChild(se.Start, cloneContainer);
                cloneContainer = GetChild(se.End, cloneContainer);
            }
            else if(elm is ParallelElement)
            {
                var pe = (ParallelElement)elm;
                foreach(var elm1 in pe.Elements)
                {
                    cloneContainer = GetChild(elm1, cloneContainer);
                }
            }
            // Reference check stops an element shared by several links from being added twice;
            // children come before their parent.
            if(!cloneContainer.Contains(elm))
                cloneContainer.Add(elm);
            return cloneContainer;
        }
    }
}
