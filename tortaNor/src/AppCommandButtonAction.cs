/*
 * A button action that adds one AppCmdID string to the ID, Name and Type that ButtonAction keeps.
 */
namespace _tortaNor
{
    public class AppCommandButtonAction:ButtonAction
    {
        public AppCommandButtonAction(string ID, string Name, string Type, 
                                      string AppCmdID)
            : base(ID, Name, Type)
        {
            this.AppCmdID = AppCmdID;
        }

        private string appCmdID;
        public string AppCmdID { get { return appCmdID; } set { appCmdID = value; } }
    }
}
