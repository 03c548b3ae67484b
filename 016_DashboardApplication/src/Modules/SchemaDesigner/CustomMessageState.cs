/*
 * Serializable holder for the single flag written to CustomMessageState.xml.
 */
namespace DashboardApplication.Modules.SchemaDesigner
{
  public  class CustomMessageState
    {

        public bool IsTrue { get; set; }
        public CustomMessageState()
        {
        }


    }

}
