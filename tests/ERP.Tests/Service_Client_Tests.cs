/*
 * Checks the service client against the in-process service. A supplier sent with Set_Supplier
 * comes back from Get_Supplier. Once PCL_SVC_URL points where no service answers, a get returns an
 * empty list and a set returns a false result, without throwing.
 */
using System;
using BO;
using Xunit;

namespace ERP.Tests
{
    /// <summary>The web-service client's contract (LT_WebService_Access).</summary>
    public class Service_Client_Tests : Phone_Test
    {
        [Fact]
        public void A_request_reaches_base_and_method_and_an_unreachable_service_gives_the_default()
        {
            Start_Service();
            var me = Sign_In_As_Admin();
            var sent = Off_UI(() => new LT_WebService_Access().Set_Supplier(new OR_Supplier_BO { _cc = me._cc, _snm = "Rahim", _op = "1", _st = "A" }));
            Assert.True(sent._Result);
            var list = Off_UI(() => new LT_WebService_Access().Get_Supplier(new OR_Supplier_BO { _cc = me._cc, _sid = "0", _op = "1" }));
            Assert.Equal("Rahim", Assert.Single(list)._snm);

            // Changing the variable redirects the next calls of new clients; Dispose clears it
            // after the test.
            Environment.SetEnvironmentVariable("PCL_SVC_URL", "http://127.0.0.1:9/");
            var none = Off_UI(() => new LT_WebService_Access().Get_Supplier(new OR_Supplier_BO { _cc = me._cc, _sid = "0" }));
            Assert.NotNull(none);
            Assert.Empty(none);
            var failed = Off_UI(() => new LT_WebService_Access().Set_Supplier(new OR_Supplier_BO { _cc = me._cc, _snm = "X", _op = "1" }));
            Assert.False(failed._Result);
        }
    }
}
