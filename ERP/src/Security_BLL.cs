/*
 * Declares the Security_BLL class, which has no members.
 */
using BO;

namespace ERP
{
    public class Security_BLL
    {
    }
}
