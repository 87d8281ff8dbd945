/*
 * Data-access contract that controllers receive through Ninject, which binds it to DatabaseImp.
 */
using System.Web;
using System.Web.Mvc;
namespace ONLINESHOP.Models
{
    public interface Idatabase1
    {
        void AddUser(User u);
        bool loginvalidation(User o);
        void AddnewProduct(phone p, HttpPostedFileBase file);
        void addtocart(int id);
        bool checkValidEmail(string email); 
    }
}
