/*
 * Names the two assembly file kinds, Dll and Exe, as enum values.
 */
using System.Text.Json.Nodes;

namespace ZalraVia.Conversions
{
    public enum AssemblyExtensionEnum
    {
        Dll,
        Exe
    }
}
