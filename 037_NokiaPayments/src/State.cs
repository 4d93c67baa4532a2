/*
 * Holds a code and a name as a mutable pair, both set through the constructor.
 */
namespace Nokia.Payments
{
    public sealed class State
    {
        public string Code { get; set; }
        public string Name { get; set; }

        public State(string code, string name)
        {
            this.Code = code;
            this.Name = name;
        }
    }
}
