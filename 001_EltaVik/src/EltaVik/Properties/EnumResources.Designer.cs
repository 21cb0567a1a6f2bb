namespace EltaVik.Properties;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public partial class EnumResources
{

    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal EnumResources()
    {
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if ((resourceMan == null))
            {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EltaVik.Properties.EnumResources", typeof(EnumResources).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo Culture
    {
        get
        {
            return resourceCulture;
        }
        set
        {
            resourceCulture = value;
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Female.
    /// </summary>
    public static string GenderEnum_Female
    {
        get
        {
            return ResourceManager.GetString("GenderEnum_Female", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Male.
    /// </summary>
    public static string GenderEnum_Male
    {
        get
        {
            return ResourceManager.GetString("GenderEnum_Male", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Other.
    /// </summary>
    public static string GenderEnum_Other
    {
        get
        {
            return ResourceManager.GetString("GenderEnum_Other", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to April.
    /// </summary>
    public static string MonthEnum_April
    {
        get
        {
            return ResourceManager.GetString("MonthEnum_April", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to August.
    /// </summary>
    public static string MonthEnum_August
    {
        get
        {
            return ResourceManager.GetString("MonthEnum_August", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to December.
    /// </summary>
    public static string MonthEnum_December
    {
        get
        {
            return ResourceManager.GetString("MonthEnum_December", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to February.
    /// </summary>
    public static string MonthEnum_February
    {
        get
        {
            return ResourceManager.GetString("MonthEnum_February", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to January.
    /// </summary>
    public static string MonthEnum_January
    {
        get
        {
            return ResourceManager.GetString("MonthEnum_January", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to July.
    /// </summary>
    public static string MonthEnum_July
    {
        get
        {
            return ResourceManager.GetString("MonthEnum_July", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to June.
    /// </summary>
    public static string MonthEnum_June
    {
        get
        {
            return ResourceManager.GetString("MonthEnum_June", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to March.
    /// </summary>
    public static string MonthEnum_March
    {
        get
        {
            return ResourceManager.GetString("MonthEnum_March", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to May.
    /// </summary>
    public static string MonthEnum_May
    {
        get
        {
            return ResourceManager.GetString("MonthEnum_May", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to November.
    /// </summary>
    public static string MonthEnum_November
    {
        get
        {
            return ResourceManager.GetString("MonthEnum_November", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to October.
    /// </summary>
    public static string MonthEnum_October
    {
        get
        {
            return ResourceManager.GetString("MonthEnum_October", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to September.
    /// </summary>
    public static string MonthEnum_September
    {
        get
        {
            return ResourceManager.GetString("MonthEnum_September", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to None.
    /// </summary>
    public static string PositionPriorityEnum_None
    {
        get
        {
            return ResourceManager.GetString("PositionPriorityEnum_None", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Pin to end.
    /// </summary>
    public static string PositionPriorityEnum_PinToEnd
    {
        get
        {
            return ResourceManager.GetString("PositionPriorityEnum_PinToEnd", resourceCulture);
        }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Pin to top.
    /// </summary>
    public static string PositionPriorityEnum_PinToTop
    {
        get
        {
            return ResourceManager.GetString("PositionPriorityEnum_PinToTop", resourceCulture);
        }
    }

}
