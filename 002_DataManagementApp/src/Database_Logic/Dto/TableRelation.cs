/*
 * A two-value enum, One and Many, numbered 0 and 1 by default.
 */
using DataManagementApp.Database_Logic;
using DataManagementApp.Entities;

namespace DataManagementApp.Database_Logic.Dto
{
    public enum TableRelation
    {
        One, Many
    }
}
