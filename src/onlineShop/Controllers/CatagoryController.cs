/*
 * Phone category pages and cart actions. Category views render, and the iphone page lists phones
 * whose company is "iphone". AddToCart stores a Cart row for the logged-in user, and OppOadd lets
 * an admin add a phone directly.
 */
using ONLINESHOP.Models;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ONLINESHOP.Controllers
{
    public class CatagoryController : Controller
    {
        // GET: /Catagory/
        Idatabase1 database;
        storedataEntities2  db = new storedataEntities2();

        public CatagoryController(Idatabase1 database)
        {
            this.database = database;
        }
        public ActionResult OppO()
        {
            return View();
        }

        public ActionResult AddToCart(string pid,string uid)
        {
            using (var db = new storedataEntities2())
            {
                Cart c = new Cart();
                // int.Parse throws FormatException for a non-numeric pid such as "abc".
                c.Pid = int.Parse(pid);
                // Unboxing Session["Id"] needs a logged-in session, since HomeController.Login1
                // sets it; without one this cast throws.
                c.Uid= (int)Session["Id"];
                db.Carts.Add(c);
                db.SaveChanges();
            }   


             return RedirectToAction("Index", "Home");
        }
        public ActionResult OppOadd(phone p)
        {
            if ((string)Session["Type"] != "admin") return new HttpUnauthorizedResult();
            using (var db = new storedataEntities2())
            {
                db.phones.Add(p);
                db.SaveChanges();
            }
            return RedirectToAction("Index", "Home");
        }
        
        public ActionResult iphone()
        {
            var res = from y in db.phones where y.company == "iphone" select y;
            // ToList runs the query now, while the controller's context is still open, so the view
            // gets a materialized list.
            return View(res.ToList());
         }
        public ActionResult htc()
        {
            return View();
        }
        public ActionResult blackberry()
        {
            return View();
        }

        public ActionResult Samsung()
        {
            return View();
        }

        public ActionResult Motorolla()
        {
            return View();
        }
    }
}
