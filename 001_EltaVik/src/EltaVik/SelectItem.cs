/*
 * Id, name and active flag for selection lists, with an untyped Tag; GetObjByDataReader fills one
 * from the reader's current row by the columns Active, Id and Name.
 */
using ZalraVia.Conversions;
using System.Data;


namespace EltaVik;
public class SelectItem
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public bool Active { get; set; } = true;
    public object? Tag { get; set; }

    public static SelectItem GetObjByDataReader(IDataReader dr)
    {
        return new SelectItem()
        {
            Active = dr["Active"].ToBooleanFromDatabase(),
            Id = dr["Id"].ToInt(),
            Name = dr["Name"].ToString("", "")
        };

    }
}
