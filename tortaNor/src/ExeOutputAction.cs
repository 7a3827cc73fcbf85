/*
 * An output action that adds Executable and Arg strings to the ID, Name and Type kept by
 * OutputAction, set by the constructor through the properties.
 */
namespace _tortaNor
{
    public class ExeOutputAction : OutputAction
    {
        public ExeOutputAction(string ID, string Name, string Type,
                               string Executable, string Arg)
            : base(ID, Name, Type)
        {
            this.Executable = Executable;
            this.Arg = Arg;
        }

        private string executable;
        public string Executable { get { return executable; } set { executable = value; } }
        private string arg;
        public string Arg { get { return arg; } set { arg = value; } }
    }
}
