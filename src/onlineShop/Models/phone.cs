/*
 * Entity Framework entity for a phone product with its picture path.
 */
namespace ONLINESHOP.Models
{
    using System;
    using System.Collections.Generic;
    
public partial class phone
{

    public phone()
    {

        // Collections start empty so a new phone can take carts and orders before being saved.
        this.Carts = new HashSet<Cart>();

        this.Orders = new HashSet<Order>();

    }


    public int Id { get; set; }

    public string company { get; set; }

    public Nullable<int> price { get; set; }

    public string model { get; set; }

    public string path { get; set; }



    public virtual ICollection<Cart> Carts { get; set; }

    public virtual ICollection<Order> Orders { get; set; }

}
}
