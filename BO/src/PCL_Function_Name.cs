  
/*
 * One function name kept as a static string, not a constant, so it can be reassigned.
 */
namespace BO
{
    public static class PCL_Function_Name
    {
        public static string Get_Product_Information = "Get_Product_Information"; 
    }
}
