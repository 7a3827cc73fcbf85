/*
 * An axis action that adds Executable, Function and Arg strings to the ID, Name and Type kept by
 * AxisAction; the constructor hands the first three to the base and stores the rest through the
 * properties.
 */
namespace _tortaNor
{
    public class DllAxisAction : AxisAction
    {
        public DllAxisAction(string ID, string Name, string Type,
                             string Executable, string Function, string Arg)
            : base(ID, Name, Type)
        {
            this.Executable = Executable;
            this.Function = Function;
            this.Arg = Arg;
        }

        private string executable;
        public string Executable { get { return executable; } set { executable = value; } }
        private string function;
        public string Function { get { return function; } set { function = value; } }
        private string arg;
        public string Arg { get { return arg; } set { arg = value; } }
    }
}
