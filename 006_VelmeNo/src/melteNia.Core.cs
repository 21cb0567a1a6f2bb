// RptEmail.cs imports this namespace; nothing in it is used.
namespace melteNia.Core
{
}
