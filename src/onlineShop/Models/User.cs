namespace ONLINESHOP.Models
{
    using System;
    
public partial class User
{

    public int Id { get; set; }

    public string Name { get; set; }

    public string Email { get; set; }

    public string Password { get; set; }

    public string Type { get; set; }

}
}
