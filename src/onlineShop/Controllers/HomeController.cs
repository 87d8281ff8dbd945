/*
 * Home pages plus login and logout. Login1 checks credentials through Idatabase1, then copies the
 * user's name, Id and Type into session. The other controllers read those values for cart
 * ownership and admin checks.
 */
using ONLINESHOP.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ONLINESHOP.Controllers
{
    public class HomeController : Controller
    {
        // GET: /Home/
        Idatabase1 database;
        storedataEntities2 db = new storedataEntities2();
        public HomeController(Idatabase1 database)
        {
            this.database = database;
        }

        public ViewResult Index()
        {
            return View();
        }

        public ViewResult About()
        {
            return View();
        }

        public ViewResult Login()
        {
            return View();
        }

        public JsonResult validEmail(string email)
        {
            // True means no user has this email yet; AllowGet lets the check be called with GET.
            return Json(database.checkValidEmail(email), JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        public ActionResult Login1(User u)
        {
            if (database.loginvalidation(u))
            {
                using (var db = new storedataEntities2())
                {
                    // First succeeds here because loginvalidation has just found a user with this
                    // email.
                    User user = db.Users.First(x => x.Email == u.Email);

                    Session["name"] = user.Name;
                    Session["Id"] = user.Id;
                    Session["Type"] = user.Type;
                }

                return RedirectToAction("index");

            }
            return RedirectToAction("index");

        }

        public ActionResult logout()
        {
            // Clearing the session removes Type and Id, so admin-only and cart actions stop
            // working for this browser.
            Session.Clear();
            return RedirectToAction("index");
        }

        public ViewResult Contact()
        {
            return View();
        }
    }
}
