/*
 * Entity Framework implementation of Idatabase1 used by the controllers: it registers users,
 * validates logins, checks whether an email is free and stores new phones with their uploaded
 * picture. Each method opens its own storedataEntities2 context and disposes it before returning,
 * so no state is shared between calls.
 */
using System;
using System.Linq;
using System.Web;
using System.Data.Entity;
using System.Web.Mvc;
namespace ONLINESHOP.Models
{
    public class DatabaseImp : Idatabase1
    {

        public void AddUser(User u)
        {
            using (var db =new storedataEntities2())
            {
                // Type is forced to "user" whatever was posted, so registration never creates an
                // admin.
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
                // Splitting on backslash keeps only the last segment when the browser sends a full
                // client path, e.g. C:\pics\a.png gives a.png.
                string[] pathParts = file.FileName.Split('\\');
                string fileName = System.IO.Path.GetFileName(pathParts[pathParts.Length - 1]);
                // The extension check is case-insensitive: "Photo.JPG" passes, while "notes.txt"
                // throws before anything is saved.
                if (!new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }.Contains(System.IO.Path.GetExtension(fileName).ToLowerInvariant()))
                    throw new ArgumentException("Only a picture can be uploaded: " + fileName);
                string virtualPath = "~/Content/files/" + fileName;
                string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory + "Content\\files\\", fileName);
                p.path = virtualPath;
                file.SaveAs(path);
                db.phones.Add(p);
                db.SaveChanges();
                    
            }

        }
        
        public bool checkValidEmail(string email)
        {

            var db = new storedataEntities2();

            try
            {
                User u = db.Users

                  .FirstOrDefault(x => x.Email.Equals(email));
                return u == null;
            }
            catch (Exception)
            {
                // A database error reports the email as unavailable.
                return false;
            }
            finally
            {
                db.Dispose();
            }
        }

        public bool loginvalidation(User a)
        {
            var db = new storedataEntities2();
            try
            {
                try
                {
                    // First throws when no user matches; the catch below turns that, like any
                    // query error, into false.
                    User u = db.Users
                   .First(y => y.Email.Equals(a.Email) && y.Password.Equals(a.Password));
                    if (u == null)
                    {
                        return false;
                    }
                    return true;
                }
                catch (Exception)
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
