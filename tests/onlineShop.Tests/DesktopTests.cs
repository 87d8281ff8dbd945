using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using onlineShop;
using Xunit;

namespace onlineShop.Tests
{
    /// <summary>
    /// Drives the real Form1 under X, each test in its own working folder (the JSON paths are relative).
    /// </summary>
    public class DesktopTests : IDisposable
    {
        const string AddToCartText = "➕ Զամբյուղ", CheckoutText = "💳 Ձևակերպել Պատվերը", RemoveText = "❌";
        const string ShopMenu = "🛒  Խանութ (Web)", AdminMenu = "⚙️  Ադմին Պանել", ReportsMenu = "📊  Հաշվետվություն";
        const string AddText = "➕ Ավելացնել", EditText = "✏️ Խմբագրել", DeleteText = "🗑️ Հեռացնել", BrowseText = "🖼️ Ընտրել Նկար";

        readonly string dir = Path.Combine(Path.GetTempPath(), "shoptest-" + Guid.NewGuid().ToString("N"));
        readonly List<Form1> forms = new List<Form1>();

        public DesktopTests() { Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            forms.ForEach(f => f.Close());
            Directory.Delete(dir, true);
        }

        Form1 Start()
        {
            Directory.SetCurrentDirectory(dir);
            var form = new Form1();
            forms.Add(form);
            form.Show();
            Application.DoEvents();
            return form;
        }

        static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        static Button Button(Form form, string text, int index = 0) => All(form).OfType<Button>().Where(b => b.Text == text).ElementAt(index);

        static Label Label(Form form, string prefix) => All(form).OfType<Label>().First(l => l.Text.StartsWith(prefix));

        /// <summary>
        /// Clicks the button; every other form that opens meanwhile (a message box) is handed to
        /// onDialog, by default closed. Returns how many such forms opened.
        /// </summary>
        static int Click(Button button, Action<Form> onDialog = null) => ClosingDialogs(button.PerformClick, onDialog);

        static int ClosingDialogs(Action action, Action<Form> onDialog = null)
        {
            int dialogs = 0;
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => !(f is Form1) && f.Visible).ToList())
                {
                    dialogs++;
                    (onDialog ?? (d => d.Close()))(f);
                }
            };
            timer.Start();
            action();
            timer.Stop();
            Application.DoEvents();
            return dialogs;
        }

        List<Product> SavedProducts() => JsonSerializer.Deserialize<List<Product>>(File.ReadAllText(Path.Combine(dir, "products.json")));

        List<Sale> SavedSales() => JsonSerializer.Deserialize<List<Sale>>(File.ReadAllText(Path.Combine(dir, "sales.json")));

        /// <summary>
        /// Opens the admin page, selects the grid row of the given index and fills the fields.
        /// </summary>
        static DataGridView Admin(Form form, int row = -1, params string[] fields)
        {
            Click(Button(form, AdminMenu));
            var grid = All(form).OfType<DataGridView>().Single();
            if (row >= 0) { grid.ClearSelection(); grid.Rows[row].Selected = true; }
            var boxes = All(form).OfType<TextBox>().ToList();
            for (int i = 0; i < fields.Length; i++) boxes[i].Text = fields[i];
            return grid;
        }

        [Fact]
        public void FirstStartSeedsSixProductsShowsCardsAndBannerAndWritesBothFiles()
        {
            var form = Start();
            Assert.Equal(6, All(form).OfType<Button>().Count(b => b.Text == AddToCartText));
            Assert.NotNull(Label(form, "🔥 ԹԵԺ ԶԵՂՉԵՐ"));
            Assert.Equal(Enumerable.Range(1, 6), SavedProducts().Select(p => p.Id));
            Assert.Empty(SavedSales());
        }

        [Fact]
        public void AddingToCartRaisesTheLineButNeverPastStock()
        {
            var form = Start();
            var watch = Button(form, AddToCartText, 3); // Apple Watch Ultra, stock 5, 380000
            for (int i = 0; i < 5; i++) Assert.Equal(0, Click(watch));
            Assert.Equal(1, Click(watch));
            Assert.Single(All(form).OfType<Button>(), b => b.Text == RemoveText);
            Assert.Contains("5x", Label(form, "Apple Watch Ultra\n").Text);
            Assert.Equal($"Ընդամենը: {5 * 380000m:N0} ֏", Label(form, "Ընդամենը").Text);
        }

        [Fact]
        public void RemovingACartLineDropsItWholeAndRedrawsTheTotal()
        {
            var form = Start();
            Click(Button(form, AddToCartText, 0));
            Click(Button(form, AddToCartText, 0));
            Click(Button(form, AddToCartText, 1));
            Click(Button(form, RemoveText, 0));
            Assert.Single(All(form).OfType<Button>(), b => b.Text == RemoveText);
            Assert.Equal($"Ընդամենը: {620000m:N0} ֏", Label(form, "Ընդամենը").Text);
        }

        [Fact]
        public void CheckoutMakesOneSalePerLineLowersStockAndEmptiesTheCart()
        {
            var form = Start();
            Assert.Equal(0, Click(Button(form, CheckoutText)));
            Assert.Empty(SavedSales());

            Click(Button(form, AddToCartText, 0));
            Click(Button(form, AddToCartText, 0));
            Click(Button(form, AddToCartText, 2));
            Assert.Equal(1, Click(Button(form, CheckoutText)));

            var sales = SavedSales();
            Assert.Equal(new[] { 1, 2 }, sales.Select(s => s.SaleId));
            Assert.Equal((2, 1080000m), (sales[0].Quantity, sales[0].TotalPrice));
            Assert.Equal(new[] { 6, 12, 14 }, SavedProducts().Take(3).Select(p => p.Stock));
            Assert.NotNull(Label(form, "Առկա: 6 հատ"));
            Assert.DoesNotContain(All(form).OfType<Button>(), b => b.Text == RemoveText);
            Assert.Equal("Ընդամենը: 0 ֏", Label(form, "Ընդամենը").Text);
        }

        [Fact]
        public void AdminAddsAProductWithTheNextIdAndIgnoresUnparsableNumbers()
        {
            var form = Start();
            var grid = Admin(form, -1, "Phone X", "Phones", "abc", "3");
            Assert.Equal(0, Click(Button(form, AddText)));
            Admin(form, -1, "Phone X", "Phones", "1000", "3.5");
            Assert.Equal(0, Click(Button(form, AddText)));
            Assert.Equal(6, SavedProducts().Count);

            Admin(form, -1, "Phone X", "Phones", "1000", "3");
            Assert.Equal(1, Click(Button(form, AddText)));
            var added = SavedProducts().Last();
            Assert.Equal((7, "Phone X", "Phones", 1000m, 3), (added.Id, added.Name, added.Category, added.Price, added.Stock));
            Assert.Equal(new Size(220, 130), added.ProductImage.Size);
            Assert.Equal(7, grid.Rows.Count);
            Click(Button(form, ShopMenu));
            Assert.Equal(7, All(form).OfType<Button>().Count(b => b.Text == AddToCartText));
        }

        [Fact]
        public void AdminEditsTheSelectedProductAndKeepsItsPictureWhenNoneIsPicked()
        {
            var form = Start();
            var before = SavedProducts()[1].ProductImagePng;
            Admin(form, 1, "iPhone 16", "Phones", "700000", "4");
            Assert.Equal(1, Click(Button(form, EditText)));
            var edited = SavedProducts()[1];
            Assert.Equal((2, "iPhone 16", "Phones", 700000m, 4), (edited.Id, edited.Name, edited.Category, edited.Price, edited.Stock));
            Assert.Equal(before, edited.ProductImagePng);
            Click(Button(form, ShopMenu));
            Assert.NotNull(Label(form, "iPhone 16"));
        }

        [Fact]
        public void AdminDeletesTheSelectedProduct()
        {
            var form = Start();
            var grid = Admin(form, 2);
            Click(Button(form, DeleteText));
            Assert.Equal(new[] { 1, 2, 4, 5, 6 }, SavedProducts().Select(p => p.Id));
            Assert.Equal(5, grid.Rows.Count);
        }

        [Fact]
        public void PickedPictureIsPreviewedAndGoesWithTheEditedProductOnly()
        {
            var picture = Path.Combine(dir, "pick.png");
            using (var bmp = new Bitmap(40, 30)) bmp.Save(picture);
            var form = Start();
            Admin(form, 0, "ASUS", "PC", "1", "1");
            Assert.Equal(1, Click(Button(form, BrowseText), dialog =>
            {
                All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = picture;
                Button(dialog, "Open").PerformClick();
            }));
            Assert.Equal(new Size(40, 30), All(form).OfType<PictureBox>().Single().Image.Size);
            Click(Button(form, EditText));
            Assert.Equal(new Size(40, 30), SavedProducts()[0].ProductImage.Size);

            Admin(form, -1, "New", "Cat", "5", "5");
            Click(Button(form, AddText));
            Assert.Equal(new Size(220, 130), SavedProducts().Last().ProductImage.Size);
        }

        [Fact]
        public void AnUnreadableSalesFileShowsTheErrorAndAddsNoSampleProducts()
        {
            Start().Close();
            File.WriteAllText(Path.Combine(dir, "sales.json"), "[{");
            Assert.Equal(1, ClosingDialogs(() => Start()));
            Assert.Equal(Enumerable.Range(1, 6), SavedProducts().Select(p => p.Id));
            Assert.Equal("[{", File.ReadAllText(Path.Combine(dir, "sales.json")));
        }

        [Fact]
        public void ReportsListEverySaleWithRevenueAndCount()
        {
            var form = Start();
            Click(Button(form, AddToCartText, 2));
            Click(Button(form, AddToCartText, 4));
            Click(Button(form, CheckoutText));
            Click(Button(form, ReportsMenu));
            Assert.Equal(2, All(form).OfType<DataGridView>().Single().Rows.Count);
            Assert.Equal($"Հասույթ: {360000m:N0} ֏", Label(form, "Հասույթ").Text);
            Assert.Equal("Վաճառքներ: 2 հատ", Label(form, "Վաճառքներ").Text);
        }

        [Fact]
        public void RestartBringsBackProductsPicturesColoursStockSalesAndNextIds()
        {
            var first = Start();
            Click(Button(first, AddToCartText, 5));
            Click(Button(first, CheckoutText));
            Admin(first, 0);
            Click(Button(first, DeleteText));
            first.Close();

            var form = Start();
            var tab = SavedProducts().Last();
            Assert.Equal((6, 8, Color.FromArgb(225, 112, 85).ToArgb()), (tab.Id, tab.Stock, tab.BadgeColor.ToArgb()));
            Assert.Equal(5, All(form).OfType<Button>().Count(b => b.Text == AddToCartText));
            Assert.Equal(new Size(220, 130), All(form).OfType<PictureBox>().First().Image.Size);

            Click(Button(form, AddToCartText, 4));
            Click(Button(form, CheckoutText));
            Assert.Equal(new[] { 1, 2 }, SavedSales().Select(s => s.SaleId));
            Admin(form, -1, "New", "Cat", "5", "5");
            Click(Button(form, AddText));
            Assert.Equal(7, SavedProducts().Last().Id);
        }
    }
}
