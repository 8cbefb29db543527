namespace Prisanor.RENNENEX.Common
{
    /// <summary>
    /// Holds no state. Both constructors only call InitializeComponent, and the container passed in
    /// is never used.
    /// </summary>
    public class DataSetDesignerSpace : System.ComponentModel.Component
    {
        public DataSetDesignerSpace(System.ComponentModel.IContainer container)
        {
            //required for designer support            
            InitializeComponent();
        }

        public DataSetDesignerSpace()
        {
            //required for designer support            
            InitializeComponent();
        }

        //NOTE: The following procedure is required by the component designer.
        //It can be modified using the component designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
        }
    }
}
