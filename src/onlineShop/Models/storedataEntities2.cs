namespace ONLINESHOP.Models
{
    using System;
    using System.Data.Entity;

    /// <summary>
    /// The shop's database, mapped onto the tables of schema.sql.
    /// </summary>
    public partial class storedataEntities2 : DbContext
    {
        static storedataEntities2()
        {
            Database.SetInitializer<storedataEntities2>(null);
        }

        public storedataEntities2()
            : base("name=storedataEntities2")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Cart>().HasKey(c => c.CId);
            modelBuilder.Entity<Cart>().HasOptional(c => c.phone).WithMany(p => p.Carts).HasForeignKey(c => c.Pid);
            modelBuilder.Entity<Cart>().HasOptional(c => c.User).WithMany().HasForeignKey(c => c.Uid);
            modelBuilder.Entity<Order>().HasOptional(o => o.phone).WithMany(p => p.Orders).HasForeignKey(o => o.Pid);
            modelBuilder.Entity<Order>().HasOptional(o => o.User).WithMany().HasForeignKey(o => o.UID);
        }

        public virtual DbSet<User> Users { get; set; }

        public virtual DbSet<phone> phones { get; set; }

        public virtual DbSet<Cart> Carts { get; set; }
    }
}
