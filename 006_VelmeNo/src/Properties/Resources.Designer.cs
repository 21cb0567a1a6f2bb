namespace VelmeNo.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx: the SVG icons of the report templates.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VelmeNo.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string address_template_ImageSource
        {
            get { return ResourceManager.GetString("address_template_ImageSource", resourceCulture); }
        }

        internal static string mail_template_ImageSource
        {
            get { return ResourceManager.GetString("mail_template_ImageSource", resourceCulture); }
        }

        internal static string phone_template_ImageSource
        {
            get { return ResourceManager.GetString("phone_template_ImageSource", resourceCulture); }
        }
    }
}
