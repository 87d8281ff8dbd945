/*
 * Entity class with the same columns as Cart but no navigation properties.
 */
namespace ONLINESHOP.Models
{
    using System;
    
public partial class Table
{

    public int CId { get; set; }

    public Nullable<int> Pid { get; set; }

    public Nullable<int> Uid { get; set; }

    public Nullable<int> quantity { get; set; }

}
}
