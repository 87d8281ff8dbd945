/*
 * Entity Framework entity for a cart line linking a phone to a user; its virtual navigation
 * properties allow lazy loading.
 */
namespace ONLINESHOP.Models
{
    using System;
    
public partial class Cart
{

    public int CId { get; set; }

    public Nullable<int> Pid { get; set; }

    public Nullable<int> Uid { get; set; }

    public Nullable<int> quantity { get; set; }



    public virtual phone phone { get; set; }

    public virtual User User { get; set; }

}
}
