// Stand-in for DevExpress WinForms 22.2 (DevExpress.DataAccess.ObjectBinding): only the members the
// project calls.
using System.ComponentModel;

namespace DevExpress.DataAccess.ObjectBinding
{
    /// <summary>
    /// Data source of a report given as an object: a sequence gives its items as rows, a type gives
    /// the row type only and no rows.
    /// </summary>
    public class ObjectDataSource : Component, ISupportInitialize
    {
        public ObjectDataSource() { }

        public ObjectDataSource(IContainer container)
        {
            container?.Add(this);
        }

        public object DataSource { get; set; }
        public string Name { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
