/*
 * Entity Framework entity for an order, storing company and model text alongside the user and
 * phone keys and their navigation properties.
 */
namespace ONLINESHOP.Models
{
    using System;
    
public partial class Order
{

    public int orderid { get; set; }

    public Nullable<int> UID { get; set; }

    public string company { get; set; }

    public string model { get; set; }

    public Nullable<int> Pid { get; set; }



    public virtual phone phone { get; set; }

    public virtual User User { get; set; }

}
}
