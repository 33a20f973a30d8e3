/*
 * Checks the phone's local SQLite store directly, with no service running: one test covers the
 * signed-in user table, the other the product table's cart columns. Each test builds its own
 * DataBase in the fresh folder that Phone_Test makes for every test, so the empty-store checks do
 * not depend on test order.
 */
using System.Collections.Generic;
using BO;
using Xunit;

namespace ERP.Tests
{
    /// <summary>The local store's rules (DataBase over SQLite in the phone's folder).</summary>
    public class Local_Store_Tests : Phone_Test
    {
        [Fact]
        public void Signed_in_user_is_stored_read_back_and_replaced_by_the_next_login()
        {
            var db = new DataBase();
            // CreateTable must come before any select or insert, and it is expected to report true
            // on the first call in a new folder.
            Assert.True(db.LT_User_Access_BO_CreateTable());
            // An empty store gives a blank user, as a fresh install has before the first login.
            Assert.Null(db.LT_User_Own_Info_Select()._uid);
            Assert.True(db.LT_User_Access_BO_Insert(new LT_User_Access_BO { _uid = "admin", _cc = "1", _pwd = "secret", _name = "Admin" }));

            Assert.Equal("admin", db.LT_User_Own_Info_Select()._uid);
            Assert.Single(db.LT_User_Access_BO_Select());

            // A second login clears the store and keeps only its user.
            Assert.True(db.LT_User_Access_BO_Delete_All());
            db.LT_User_Access_BO_Insert(new LT_User_Access_BO { _uid = "officer", _cc = "1", _pwd = "pw" });
            var users = db.LT_User_Access_BO_Select();
            Assert.Single(users);
            Assert.Equal("officer", db.LT_User_Own_Info_Select()._uid);
            // Delete_All followed by Insert leaves exactly one row, and the password is read back
            // exactly as it was stored.
            Assert.Equal("pw", users[0]._pwd);
        }

        [Fact]
        public void Cart_lines_of_the_product_store_are_updated_in_place()
        {
            var db = new DataBase();
            db.Product_BO_CreateTable();
            db.Product_BO_Insert(new List<Product_BO>
            {
                new Product_BO { _pid_unq = "P1", _pnm = "Rice", _st = "A" },
                new Product_BO { _pid_unq = "P2", _pnm = "Oil", _st = "A" },
            });
            Assert.Empty(db.Product_BO_Select_Cart_Items());
            // An unknown id gives an object with empty fields, not null, so _pnm can be read
            // without a null check.
            Assert.Null(db.Product_BO_Select_Single("P9")._pnm);

            // The second call for P2 replaces the quantity instead of adding to it. Quantities 3
            // then 4 leave 4, not 7, and the product keeps a single cart line.
            db.Product_BO_Update_Cart_Items("P2", "3", 120.5m, 2m);
            db.Product_BO_Update_Cart_Items("P2", "4", 120.5m, 2m);

            var cart = db.Product_BO_Select_Cart_Items();
            Assert.Single(cart);
            Assert.Equal("P2", cart[0]._pid_unq);
            Assert.Equal(4, cart[0]._sale_qty);
            Assert.Equal(120.5m, cart[0]._sale_rate);
            Assert.Equal(2, db.Product_BO_Select_All().Count);

            db.Product_BO_Reset_For_New_Cart();
            Assert.Empty(db.Product_BO_Select_Cart_Items());
        }
    }
}
