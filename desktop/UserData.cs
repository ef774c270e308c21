/*
 * Declares UserData as an internal class with no members.
 */
using Dapper;

namespace GenericApp
{
    class UserData
    {
        
    }
}
