namespace CircuitLib
{
    public class Voltmeter : Element
    {
        // NOTE: выше 10 кОм считаем вольтметр идеальным.
        // NOTE: В реальной жизни, у тех же мультиметров, есть 200мОм для емкостей.
        // Это приводит к интересному явлению: "фантомному" току.
        public Voltmeter(float resistance)
                    : base(resistance)
            {

            }
    }
}
