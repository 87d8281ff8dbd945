/*
 * Admin-area MVC actions: registration passes the posted User to the injected Idatabase1, and
 * adding a product stores it with its uploaded picture, allowed only when the session Type set at
 * login is "admin".
 */
using ONLINESHOP.Models;
using System.Web;
using System.Web.Mvc;

namespace ONLINESHOP.Controllers
{
    public class AdminController : Controller
    {
        // GET: /Admin/
        Idatabase1 database;
        storedataEntities2 db = new storedataEntities2();
        public AdminController(Idatabase1 database)
        {
            this.database = database;
        }
        public ActionResult registration()
        {
            return View();
        }
        [HttpPost]
        public ActionResult registration1(User u)
        {
            database.AddUser(u);
            return RedirectToAction("registration");
        }



        public ActionResult updation()
        {
            return View();
        }

        [HttpPost]
        public ActionResult AddNewProduct(phone p)
        {
            // Anonymous sessions have no Type, so the cast yields null, the comparison fails and
            // the request gets 401.
            if ((string)Session["Type"] != "admin") return new HttpUnauthorizedResult();

           // Request.Files[0] requires at least one uploaded file; a post without one throws here.
           database.AddnewProduct(p, Request.Files[0]);
            return RedirectToAction("updation");
        }
    }
}
