using System;
using System.Linq;
using System.Web;
using System.Data.Entity;
using System.Web.Mvc;
namespace ONLINESHOP.Models
{
    public class DatabaseImp : Idatabase1
    {

        public void updation(User u)
        {
            using (var db =new storedataEntities2())
            {
                u.Type = "user";
                  db.Users.Add(u);
                db.SaveChanges();

            }
        }
        public void addtocart(int id)
        {
        }
        public void AddnewProduct(phone p, HttpPostedFileBase file)
        {
            using (var db = new storedataEntities2())
            {
                string newfile = null;
                string[] filenew = file.FileName.Split('\\');
                newfile = System.IO.Path.GetFileName(filenew[filenew.Length - 1]);
                if (!new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }.Contains(System.IO.Path.GetExtension(newfile).ToLowerInvariant()))
                    throw new ArgumentException("Only a picture can be uploaded: " + newfile);
                string name = "~/Content/files/" + newfile;
                string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory + "Content\\files\\", newfile);
                p.path = name;
                file.SaveAs(path);
                db.phones.Add(p);
                db.SaveChanges();
                    
            }

        }
        
        public bool checkValidEmail(string email)
        {

            var db1 = new storedataEntities2();

            try
            {
                bool flag = false;
                User u = db1.Users

                  .FirstOrDefault(x => x.Email.Equals(email));
                if (u != null)
                {

                    flag = false;
                }
                else
                {
                    flag = true;
                }
                return flag;
            }
            catch (Exception e)
            {
                return false;
            }
            finally
            {
                db1.Dispose();
            }
        }

        public bool loginvalidation(User a)
        {
            var db = new storedataEntities2();
            try
            {
                bool flag = true;
                try
                {
                    User u = db.Users
                   .First(y => y.Email.Equals(a.Email) && y.Password.Equals(a.Password));
                    if (u == null)
                    {
                        return false;
                    }
                    return flag;
                }
                catch (Exception e)
                {
                    return false;
                }
            }
            finally
            {
                db.Dispose();
            }

        }
      
    }
}
