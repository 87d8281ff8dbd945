/*
 * Runs the whole shop in one form that builds its own controls in code and keeps the product list,
 * cart and sales history in memory, saving products and sales to two JSON files. The constructor
 * loads the data, builds three pages and a side menu, and the menu swaps one page at a time into
 * the content area. Every change to products or sales is saved at once and redrawn through the
 * matching refresh method. Checkout moves cart lines into sales and lowers stock, and closing the
 * form saves everything once more.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;

namespace onlineShop
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The three page panels are built once and reused; ShowPage only swaps which one sits
        /// inside mainContentPanel.
        /// </summary>
        private Panel sideMenuPanel, mainContentPanel;
        private Panel pageShop, pageAdmin, pageReports;

        private FlowLayoutPanel flowProductsPanel;
        private Panel cartSidePanel;
        private FlowLayoutPanel flowCartItems;
        private Label lblCartTotal;

        /// <summary>
        /// Shop banner whose two labels the timer rewrites from slidesData.
        /// </summary>
        private Panel heroSliderPanel;
        private Label lblSlideTitle, lblSlideSub;
        private Timer sliderTimer;
        private int currentSlideIndex = 0;
        /// <summary>
        /// Each slide is a pair: index 0 is the title and index 1 is the subtitle, read that way by
        /// BuildShopPage and the timer tick.
        /// </summary>
        private string[][] slidesData = new string[][]
        {
            new string[] { "🔥 ԹԵԺ ԶԵՂՉԵՐ ՄԻՆՉԵՎ 30%", "Ձեռք բերեք լավագույն տեխնիկան ամենամատչելի գներով:" },
            new string[] { "🚀 ՆՈՐ ՍԵՐՆԴԻ IPHONE 18 PRO", "Արդեն առկա է մեր խանութ-սրահներում: Շտապեք պատվիրել:" },
            new string[] { "🎧 ՊՐԵՄԻՈՒՄ ԱԿԱՆՋԱԿԱԼՆԵՐ", "Անլար ազատություն և անգերազանցելի ձայնի որակ:" }
        };

        private DataGridView dgvAdminProducts;
        private TextBox txtProdName, txtProdCat, txtProdPrice, txtProdStock;
        private PictureBox picAdminPreview;
        /// <summary>
        /// Set by BtnBrowseImg_Click to the file shown in picAdminPreview.
        /// </summary>
        private string selectedImagePath = "";

        private DataGridView dgvReports;
        private Label lblTotalRev, lblTotalCount;

        /// <summary>
        /// The cart holds references to the same Product objects as this list, so stock changes
        /// made at checkout show on the cards.
        /// </summary>
        private List<Product> products = new List<Product>();
        private List<CartItem> cart = new List<CartItem>();
        private List<Sale> salesHistory = new List<Sale>();
        /// <summary>
        /// These hold one more than the highest id in use once data is loaded, and are incremented
        /// after each new product or sale.
        /// </summary>
        private int nextProductId = 1;
        private int nextSaleId = 1;

        /// <summary>
        /// Relative paths, so the files are read and written in the process's current working
        /// directory.
        /// </summary>
        private readonly string productsFilePath = "products.json";
        private readonly string salesFilePath = "sales.json";

        public Form1()
        {
            // The order matters: data is loaded before the pages are built, the base layout must
            // exist before ShowPage can use mainContentPanel, and BuildShopPage creates
            // flowProductsPanel, which RefreshShopProducts fills.
            InitializeComponent();
            SetupFormProperties();

            LoadDataFromJson();

            BuildBaseLayout();
            BuildShopPage();
            BuildAdminPage();
            BuildReportsPage();

            ShowPage(pageShop);
            RefreshShopProducts();

            // A last save on close, on top of the saves made after each change.
            this.FormClosing += (s, e) => SaveDataToJson();
        }

        private void SetupFormProperties()
        {
            this.Text = "Modern Web Shop - Օնլայն Խանութ";
            this.Size = new Size(1300, 850);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.BackColor = Color.FromArgb(15, 16, 22);
            this.ForeColor = Color.White;
            this.Font = new Font("Segoe UI", 10f, FontStyle.Regular);
        }

        private void SaveDataToJson()
        {
            try
            {
                // Both files are rewritten in full each time, as indented JSON arrays.
                string prodJson = JsonSerializer.Serialize(products, new JsonSerializerOptions { WriteIndented = true });
                File.WriteAllText(productsFilePath, prodJson);

                string salesJson = JsonSerializer.Serialize(salesHistory, new JsonSerializerOptions { WriteIndented = true });
                File.WriteAllText(salesFilePath, salesJson);
            }
            catch (Exception ex) { MessageBox.Show("Տվյալների պահպանման սխալ: " + ex.Message); }
        }

        private void LoadDataFromJson()
        {
            try
            {
                // A missing products file means a first run, so the sample catalogue is created
                // instead.
                if (File.Exists(productsFilePath))
                {
                    string prodJson = File.ReadAllText(productsFilePath);
                    // A file holding the JSON literal null gives an empty list rather than null.
                    products = JsonSerializer.Deserialize<List<Product>>(prodJson) ?? new List<Product>();

                    // For example, stored ids 1, 2 and 7 give nextProductId 8; an empty list
                    // leaves it at 1.
                    if (products.Count > 0)
                        nextProductId = products.Max(p => p.Id) + 1;
                }
                else
                {
                    SeedData();
                }

                // A missing sales file leaves the history empty and nextSaleId at 1.
                if (File.Exists(salesFilePath))
                {
                    string salesJson = File.ReadAllText(salesFilePath);
                    salesHistory = JsonSerializer.Deserialize<List<Sale>>(salesJson) ?? new List<Sale>();

                    if (salesHistory.Count > 0)
                        nextSaleId = salesHistory.Max(s => s.SaleId) + 1;
                }
            }
            catch (Exception ex)
            {
                // After a load error the sample products are added only when no product was loaded.
                MessageBox.Show("Տվյալների բեռնման սխալ: " + ex.Message);
                if (products.Count == 0) SeedData();
            }
        }

        private void SeedData()
        {
            // Each sample product takes the next id in turn and gets a generated picture instead
            // of a file.
            products.Add(new Product { Id = nextProductId++, Name = "Ноутбук ASUS ROG", Category = "Էլեկտրոնիկա", Price = 540000, Stock = 8, ProductImage = CreatePlaceholderImage("ASUS ROG", Color.FromArgb(45, 52, 54)), BadgeColor = Color.FromArgb(235, 77, 75) });
            products.Add(new Product { Id = nextProductId++, Name = "iPhone 15 Pro Max", Category = "Սմարթֆոններ", Price = 620000, Stock = 12, ProductImage = CreatePlaceholderImage("iPhone 15", Color.FromArgb(30, 39, 46)), BadgeColor = Color.FromArgb(9, 132, 227) });
            products.Add(new Product { Id = nextProductId++, Name = "Sony WH-1000XM5", Category = "Աքսեսուարներ", Price = 165000, Stock = 15, ProductImage = CreatePlaceholderImage("Sony Headphones", Color.FromArgb(75, 101, 132)), BadgeColor = Color.FromArgb(0, 184, 148) });
            products.Add(new Product { Id = nextProductId++, Name = "Apple Watch Ultra", Category = "Ժամացույցներ", Price = 380000, Stock = 5, ProductImage = CreatePlaceholderImage("Apple Watch", Color.FromArgb(136, 84, 208)), BadgeColor = Color.FromArgb(253, 203, 110) });
            products.Add(new Product { Id = nextProductId++, Name = "Coffee Machine DeLonghi", Category = "Տեխնիկա", Price = 195000, Stock = 6, ProductImage = CreatePlaceholderImage("Coffee Maker", Color.FromArgb(209, 139, 87)), BadgeColor = Color.FromArgb(108, 92, 231) });
            products.Add(new Product { Id = nextProductId++, Name = "Samsung Galaxy Tab S9", Category = "Պլանշետներ", Price = 310000, Stock = 9, ProductImage = CreatePlaceholderImage("Galaxy Tab", Color.FromArgb(56, 173, 169)), BadgeColor = Color.FromArgb(225, 112, 85) });
            // Saving right away writes both files, so the next start finds them.
            SaveDataToJson();
        }

        /// <summary>
        /// Draws a 220 by 130 bitmap filled with bgColor and the text centred in bold white; for
        /// example, text measuring 100 by 20 starts at (60, 55).
        /// </summary>
        private Image CreatePlaceholderImage(string text, Color bgColor)
        {
            // The bitmap is returned to the caller and not disposed here; only the Graphics, font
            // and brush are.
            Bitmap bmp = new Bitmap(220, 130);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(bgColor);
                using (Font f = new Font("Segoe UI", 11f, FontStyle.Bold))
                using (Brush b = new SolidBrush(Color.White))
                {
                    SizeF size = g.MeasureString(text, f);
                    g.DrawString(text, f, b, (bmp.Width - size.Width) / 2, (bmp.Height - size.Height) / 2);
                }
            }
            return bmp;
        }

        /// <summary>
        /// Builds the fixed left menu and the fill area that ShowPage fills with one page.
        /// </summary>
        private void BuildBaseLayout()
        {
            sideMenuPanel = new Panel { Dock = DockStyle.Left, Width = 250, BackColor = Color.FromArgb(22, 24, 34) };
            Panel brandPanel = new Panel { Dock = DockStyle.Top, Height = 100 };
            Label lblBrand = new Label { Text = "⚡ TECH-STORE", Font = new Font("Segoe UI", 15f, FontStyle.Bold), ForeColor = Color.FromArgb(0, 206, 201), AutoSize = true, Location = new Point(30, 35) };
            brandPanel.Controls.Add(lblBrand);

            // The menu buttons are placed by absolute top positions 60 pixels apart, below the
            // 100-pixel brand strip.
            Button btnGoShop = CreateMenuButton("🛒  Խանութ (Web)", 110);
            Button btnGoAdmin = CreateMenuButton("⚙️  Ադմին Պանել", 170);
            Button btnGoReports = CreateMenuButton("📊  Հաշվետվություն", 230);

            btnGoShop.Click += (s, e) => ShowPage(pageShop);
            // The admin grid and the report are rebound each time their page is opened, so they
            // show the current lists; the shop page needs no refresh here because every change
            // already redraws its cards.
            btnGoAdmin.Click += (s, e) => { ShowPage(pageAdmin); RefreshAdminGrid(); };
            btnGoReports.Click += (s, e) => { ShowPage(pageReports); RefreshReportsView(); };

            // Windows Forms docks controls in reverse order of the collection, so the top-docked
            // brand panel, added last, takes its place first.
            sideMenuPanel.Controls.Add(btnGoReports);
            sideMenuPanel.Controls.Add(btnGoAdmin);
            sideMenuPanel.Controls.Add(btnGoShop);
            sideMenuPanel.Controls.Add(brandPanel);

            mainContentPanel = new Panel { Dock = DockStyle.Fill, BackColor = Color.FromArgb(15, 16, 22) };
            // Added before the side menu so the left-docked menu is laid out first and the fill
            // panel takes the remaining width.
            this.Controls.Add(mainContentPanel);
            this.Controls.Add(sideMenuPanel);
        }

        /// <summary>
        /// Makes a flat menu button at the given top offset that turns cyan with black text while
        /// the mouse is over it and goes back on leave.
        /// </summary>
        private Button CreateMenuButton(string text, int top)
        {
            Button btn = new Button
            {
                Text = text,
                Top = top,
                Left = 15,
                Width = 220,
                Height = 50,
                FlatStyle = FlatStyle.Flat,
                ForeColor = Color.FromArgb(200, 205, 220),
                BackColor = Color.FromArgb(28, 30, 44),
                Font = new Font("Segoe UI", 11f, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleLeft,
                Padding = new Padding(15, 0, 0, 0),
                Cursor = Cursors.Hand
            };
            btn.FlatAppearance.BorderSize = 0;

            btn.MouseEnter += (s, e) => { btn.BackColor = Color.FromArgb(0, 206, 201); btn.ForeColor = Color.Black; };
            btn.MouseLeave += (s, e) => { btn.BackColor = Color.FromArgb(28, 30, 44); btn.ForeColor = Color.FromArgb(200, 205, 220); };
            return btn;
        }

        /// <summary>
        /// Clear only removes the previous page from the panel and does not dispose it, so each
        /// page keeps its controls and state for its next showing.
        /// </summary>
        private void ShowPage(Panel targetPage)
        {
            mainContentPanel.Controls.Clear();
            targetPage.Dock = DockStyle.Fill;
            mainContentPanel.Controls.Add(targetPage);
        }

        /// <summary>
        /// Lays out the shop page: a right cart column, and a scrolling area with the banner on top
        /// and the product cards below.
        /// </summary>
        private void BuildShopPage()
        {
            pageShop = new Panel();

            cartSidePanel = new Panel { Dock = DockStyle.Right, Width = 330, BackColor = Color.FromArgb(22, 24, 34), Padding = new Padding(12) };
            Label lblCartTitle = new Label { Text = "🛍️ Ձեր Զամբյուղը", Dock = DockStyle.Top, Height = 45, Font = new Font("Segoe UI", 13f, FontStyle.Bold), ForeColor = Color.White };

            // Cart rows stack top to bottom with no wrapping, and the panel scrolls once they
            // overflow.
            flowCartItems = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };

            Panel checkoutPanel = new Panel { Dock = DockStyle.Bottom, Height = 100 };
            lblCartTotal = new Label { Text = "Ընդամենը: 0 ֏", Dock = DockStyle.Top, Font = new Font("Segoe UI", 13f, FontStyle.Bold), ForeColor = Color.Gold, Height = 35 };

            Button btnCheckout = new Button
            {
                Text = "💳 Ձևակերպել Պատվերը",
                Dock = DockStyle.Bottom,
                Height = 48,
                BackColor = Color.FromArgb(0, 184, 148),
                ForeColor = Color.White,
                FlatStyle = FlatStyle.Flat,
                Font = new Font("Segoe UI", 11f, FontStyle.Bold),
                Cursor = Cursors.Hand
            };
            btnCheckout.FlatAppearance.BorderSize = 0;
            btnCheckout.Click += BtnCheckout_Click;

            checkoutPanel.Controls.Add(lblCartTotal);
            checkoutPanel.Controls.Add(btnCheckout);

            // The fill-docked list is added before the title and checkout panel so those
            // edge-docked controls are laid out first and the list gets the space left between
            // them.
            cartSidePanel.Controls.Add(flowCartItems);
            cartSidePanel.Controls.Add(lblCartTitle);
            cartSidePanel.Controls.Add(checkoutPanel);

            Panel webContainer = new Panel { Dock = DockStyle.Fill, AutoScroll = true };

            heroSliderPanel = new Panel { Dock = DockStyle.Top, Height = 150, BackColor = Color.FromArgb(32, 35, 52), Margin = new Padding(15) };
            lblSlideTitle = new Label { Text = slidesData[0][0], Font = new Font("Segoe UI", 16f, FontStyle.Bold), ForeColor = Color.Gold, Location = new Point(25, 30), AutoSize = true };
            lblSlideSub = new Label { Text = slidesData[0][1], Font = new Font("Segoe UI", 11f), ForeColor = Color.White, Location = new Point(25, 75), AutoSize = true };
            heroSliderPanel.Controls.Add(lblSlideTitle); heroSliderPanel.Controls.Add(lblSlideSub);

            // The banner shows slide 0 first and moves on every 3.5 seconds.
            sliderTimer = new Timer { Interval = 3500 };
            sliderTimer.Tick += (s, e) =>
            {
                // The index wraps with modulo: with three slides, index 2 goes to (2 + 1) % 3 = 0.
                currentSlideIndex = (currentSlideIndex + 1) % slidesData.Length;
                lblSlideTitle.Text = slidesData[currentSlideIndex][0];
                lblSlideSub.Text = slidesData[currentSlideIndex][1];
            };
            sliderTimer.Start();

            flowProductsPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(15) };

            // Same docking order rule: the fill panel goes in first, so the top-docked banner is
            // laid out before it.
            webContainer.Controls.Add(flowProductsPanel);
            webContainer.Controls.Add(heroSliderPanel);

            pageShop.Controls.Add(webContainer);
            pageShop.Controls.Add(cartSidePanel);
        }

        /// <summary>
        /// Rebuilds every product card from scratch, so it must run after any change to products or
        /// their stock.
        /// </summary>
        private void RefreshShopProducts()
        {
            foreach (Control old in flowProductsPanel.Controls.Cast<Control>().ToList()) old.Dispose();
            flowProductsPanel.Controls.Clear();
            foreach (var prod in products)
            {
                // Controls on a card are placed by fixed pixel coordinates within its 220 by 310
                // size.
                Panel card = new Panel { Width = 220, Height = 310, BackColor = Color.FromArgb(28, 30, 44), Margin = new Padding(12) };
                Panel topBar = new Panel { Dock = DockStyle.Top, Height = 6, BackColor = prod.BadgeColor };

                PictureBox pb = new PictureBox { Image = prod.ProductImage, SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(220, 120), Location = new Point(0, 6), BackColor = Color.FromArgb(20, 22, 32) };
                Label lblCat = new Label { Text = prod.Category.ToUpper(), Font = new Font("Segoe UI", 7.5f, FontStyle.Bold), ForeColor = Color.Gray, Location = new Point(10, 132), AutoSize = true };
                Label lblName = new Label { Text = prod.Name, Font = new Font("Segoe UI", 10.5f, FontStyle.Bold), ForeColor = Color.White, Location = new Point(10, 150), Size = new Size(200, 40) };
                Label lblPrice = new Label { Text = prod.Price.ToString("N0") + " ֏", Font = new Font("Segoe UI", 11.5f, FontStyle.Bold), ForeColor = Color.FromArgb(0, 206, 201), Location = new Point(10, 195), AutoSize = true };
                // A stock of zero or below shows the sold-out text in red, greys out the add
                // button and disables it.
                Label lblStock = new Label { Text = prod.Stock > 0 ? $"Առկա: {prod.Stock} հատ" : "⚠️ Սպառված է", Font = new Font("Segoe UI", 8.5f), ForeColor = prod.Stock > 0 ? Color.LightGreen : Color.Tomato, Location = new Point(10, 222), AutoSize = true };

                Button btnAdd = new Button
                {
                    Text = "➕ Զամբյուղ",
                    Location = new Point(10, 255),
                    Width = 200,
                    Height = 40,
                    BackColor = prod.Stock > 0 ? Color.FromArgb(108, 92, 231) : Color.Gray,
                    ForeColor = Color.White,
                    FlatStyle = FlatStyle.Flat,
                    Font = new Font("Segoe UI", 9.5f, FontStyle.Bold),
                    Enabled = prod.Stock > 0,
                    Cursor = Cursors.Hand
                };
                btnAdd.FlatAppearance.BorderSize = 0;

                btnAdd.Click += (s, e) => AddToCart(prod);

                card.Controls.Add(topBar);
                card.Controls.Add(pb);
                card.Controls.Add(lblCat);
                card.Controls.Add(lblName);
                card.Controls.Add(lblPrice);
                card.Controls.Add(lblStock);
                card.Controls.Add(btnAdd);

                flowProductsPanel.Controls.Add(card);
            }
        }

        /// <summary>
        /// Adds one unit of the product, merging with an existing line found by product id, and
        /// never lets a line's quantity go past the product's current stock.
        /// </summary>
        private void AddToCart(Product prod)
        {
            var existing = cart.FirstOrDefault(c => c.Product.Id == prod.Id);
            if (existing != null)
            {
                // For example, with stock 2 and a line already at quantity 2, the click only shows
                // the warning and the quantity stays 2.
                if (existing.Quantity < prod.Stock) existing.Quantity++;
                else MessageBox.Show("Պահեստում առկա քանակը սպառված է:", "Զգուշացում", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                cart.Add(new CartItem { Product = prod, Quantity = 1 });
            }
            RefreshCartUI();
        }

        /// <summary>
        /// Rebuilds every cart row and the total label from the cart list; it is called after every
        /// change to the cart.
        /// </summary>
        private void RefreshCartUI()
        {
            foreach (Control old in flowCartItems.Controls.Cast<Control>().ToList()) old.Dispose();
            flowCartItems.Controls.Clear();
            foreach (var item in cart)
            {
                Panel row = new Panel { Width = 290, Height = 55, BackColor = Color.FromArgb(34, 36, 52), Margin = new Padding(0, 0, 0, 8) };
                // The line text shows the name, then on a second line the quantity and the item's
                // Total formatted with thousands separators.
                Label lblDesc = new Label { Text = $"{item.Product.Name}\n{item.Quantity}x - {item.Total:N0} ֏", Font = new Font("Segoe UI", 9f), ForeColor = Color.White, Location = new Point(8, 8), Size = new Size(210, 40) };

                Button btnRem = new Button { Text = "❌", Location = new Point(245, 12), Width = 32, Height = 32, FlatStyle = FlatStyle.Flat, ForeColor = Color.Tomato, Cursor = Cursors.Hand };
                btnRem.FlatAppearance.BorderSize = 0;

                // Removing a row drops the whole line, whatever its quantity, and then rebuilds
                // the list.
                btnRem.Click += (s, e) => { cart.Remove(item); RefreshCartUI(); };

                row.Controls.Add(lblDesc);
                row.Controls.Add(btnRem);
                flowCartItems.Controls.Add(row);
            }
            // The grand total is the sum of each line's Total.
            lblCartTotal.Text = $"Ընդամենը: {cart.Sum(c => c.Total):N0} ֏";
        }

        /// <summary>
        /// Turns each cart line into one sale record and lowers stock, then empties the cart and
        /// saves.
        /// </summary>
        private void BtnCheckout_Click(object sender, EventArgs e)
        {
            // An empty cart does nothing and shows no message.
            if (cart.Count == 0) return;
            foreach (var ci in cart)
            {
                // For example, stock 5 with quantity 2 leaves 3; because the cart holds the same
                // Product objects as the products list, the change is what gets saved.
                ci.Product.Stock -= ci.Quantity;
                // One sale per cart line, each stamped with the local time when that line is
                // processed.
                salesHistory.Add(new Sale { SaleId = nextSaleId++, Date = DateTime.Now, ProductName = ci.Product.Name, Quantity = ci.Quantity, TotalPrice = ci.Total });
            }
            // The cart is cleared before saving; the shop cards and the cart panel are then
            // redrawn to show the new stock and the empty cart.
            cart.Clear();
            SaveDataToJson();

            MessageBox.Show("Գնումը հաջողությամբ կատարվեց!", "Հաջողություն", MessageBoxButtons.OK, MessageBoxIcon.Information);
            RefreshShopProducts();
            RefreshCartUI();
        }

        /// <summary>
        /// Builds the admin page: the product grid on the left (55% of the width) and the edit form
        /// on the right (45%).
        /// </summary>
        private void BuildAdminPage()
        {
            pageAdmin = new Panel();
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1, Padding = new Padding(15) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55f));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45f));

            dgvAdminProducts = CreateStyledGrid();

            Panel controlsPanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(15), BackColor = Color.FromArgb(22, 24, 34) };

            // The fields stack 55 pixels apart, each with its text box 20 pixels below its label.
            txtProdName = CreateField("Անվանում:", controlsPanel, 10);
            txtProdCat = CreateField("Կատեգորիա:", controlsPanel, 65);
            txtProdPrice = CreateField("Գին (֏):", controlsPanel, 120);
            txtProdStock = CreateField("Քանակ պահեստում:", controlsPanel, 175);

            Label lblImage = new Label { Text = "Ապրանքի Նկար:", Top = 230, Left = 15, AutoSize = true, ForeColor = Color.LightGray };
            picAdminPreview = new PictureBox { Top = 255, Left = 15, Size = new Size(100, 70), BackColor = Color.FromArgb(35, 38, 55), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
            Button btnBrowse = new Button { Text = "🖼️ Ընտրել Նկար", Top = 270, Left = 130, Width = 180, Height = 40, BackColor = Color.FromArgb(0, 206, 201), ForeColor = Color.Black, FlatStyle = FlatStyle.Flat, Font = new Font("Segoe UI", 9.5f, FontStyle.Bold), Cursor = Cursors.Hand };
            btnBrowse.FlatAppearance.BorderSize = 0;
            btnBrowse.Click += BtnBrowseImg_Click;

            controlsPanel.Controls.Add(lblImage); controlsPanel.Controls.Add(picAdminPreview); controlsPanel.Controls.Add(btnBrowse);

            Button btnAdd = CreateActionButton("➕ Ավելացնել", Color.FromArgb(0, 184, 148), 345, controlsPanel);
            Button btnEdit = CreateActionButton("✏️ Խմբագրել", Color.FromArgb(253, 203, 110), 395, controlsPanel);
            Button btnDel = CreateActionButton("🗑️ Հեռացնել", Color.FromArgb(235, 77, 75), 445, controlsPanel);

            btnAdd.Click += (s, e) =>
            {
                // If the price or stock text does not parse, the click does nothing and shows no
                // message.
                if (decimal.TryParse(txtProdPrice.Text, out decimal price) && int.TryParse(txtProdStock.Text, out int stock))
                {
                    // The preview picture is cloned so the new product does not share the Image
                    // object that the preview box shows, and the preview is then cleared; with no
                    // picture chosen, a placeholder is drawn from the entered name.
                    Image prodImg = picAdminPreview.Image != null ? (Image)picAdminPreview.Image.Clone() : CreatePlaceholderImage(txtProdName.Text, Color.DarkSlateBlue);
                    using (Image shown = picAdminPreview.Image) picAdminPreview.Image = null;
                    products.Add(new Product { Id = nextProductId++, Name = txtProdName.Text, Category = txtProdCat.Text, Price = price, Stock = stock, ProductImage = prodImg, BadgeColor = Color.MediumPurple });
                    SaveDataToJson(); RefreshAdminGrid(); RefreshShopProducts();
                    MessageBox.Show("Նոր ապրանքը ավելացվեց!", "Տեղեկություն", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            };

            // Edits the product whose id is in the selected grid row, taking all values from the
            // text boxes.
            btnEdit.Click += (s, e) =>
            {
                if (dgvAdminProducts.SelectedRows.Count > 0)
                {
                    // The cell is found by the column name "Id", which comes from the property
                    // name in the projection in RefreshAdminGrid; the cast holds because product
                    // ids are ints.
                    int id = (int)dgvAdminProducts.SelectedRows[0].Cells["Id"].Value;
                    var p = products.FirstOrDefault(x => x.Id == id);
                    if (p != null && decimal.TryParse(txtProdPrice.Text, out decimal price) && int.TryParse(txtProdStock.Text, out int stock))
                    {
                        p.Name = txtProdName.Text; p.Category = txtProdCat.Text; p.Price = price; p.Stock = stock;
                        // The picture is replaced only when the preview holds one, which is then
                        // cleared; otherwise the product keeps its current image.
                        if (picAdminPreview.Image != null) p.ProductImage = (Image)picAdminPreview.Image.Clone();
                        using (Image shown = picAdminPreview.Image) picAdminPreview.Image = null;
                        SaveDataToJson(); RefreshAdminGrid(); RefreshShopProducts();
                        MessageBox.Show("Ապրանքը թարմացվեց!", "Տեղեկություն", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            };

            // Deletes by the id in the selected row with no confirmation, then saves and redraws
            // the grid and the cards.
            btnDel.Click += (s, e) =>
            {
                if (dgvAdminProducts.SelectedRows.Count > 0)
                {
                    int id = (int)dgvAdminProducts.SelectedRows[0].Cells["Id"].Value;
                    products.RemoveAll(x => x.Id == id);
                    SaveDataToJson(); RefreshAdminGrid(); RefreshShopProducts();
                }
            };

            layout.Controls.Add(dgvAdminProducts, 0, 0);
            layout.Controls.Add(controlsPanel, 1, 0);
            pageAdmin.Controls.Add(layout);
        }

        /// <summary>
        /// Lets the user pick an image file and shows it in the preview, where the add and edit
        /// handlers pick it up.
        /// </summary>
        private void BtnBrowseImg_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog { Filter = "Image Files|*.jpg;*.jpeg;*.png;*.bmp" })
            {
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    selectedImagePath = ofd.FileName;
                    using (Image shown = picAdminPreview.Image)
                    using (Image picked = Image.FromFile(selectedImagePath)) picAdminPreview.Image = new Bitmap(picked);
                }
            }
        }

        /// <summary>
        /// Adds a light grey label at the given top and a text box 20 pixels below it to the
        /// parent, and returns the text box so its text can be read later.
        /// </summary>
        private TextBox CreateField(string labelText, Panel parent, int top)
        {
            Label lbl = new Label { Text = labelText, Top = top, Left = 15, AutoSize = true, ForeColor = Color.LightGray };
            TextBox tb = new TextBox { Top = top + 20, Left = 15, Width = 300, BackColor = Color.FromArgb(40, 44, 62), ForeColor = Color.White, BorderStyle = BorderStyle.FixedSingle };
            parent.Controls.Add(lbl);
            parent.Controls.Add(tb);
            return tb;
        }

        /// <summary>
        /// Adds a full-width flat button with black text at the given top to the parent and returns
        /// it so the caller can attach the click handler.
        /// </summary>
        private Button CreateActionButton(string text, Color bg, int top, Panel parent)
        {
            Button btn = new Button { Text = text, Top = top, Left = 15, Width = 300, Height = 42, BackColor = bg, ForeColor = Color.Black, FlatStyle = FlatStyle.Flat, Font = new Font("Segoe UI", 10f, FontStyle.Bold), Cursor = Cursors.Hand };
            btn.FlatAppearance.BorderSize = 0;
            parent.Controls.Add(btn);
            return btn;
        }

        /// <summary>
        /// DataSource is reset to null first so the grid drops the old binding and rebuilds its
        /// columns from the new list.
        /// </summary>
        private void RefreshAdminGrid()
        {
            dgvAdminProducts.DataSource = null;
            // The property names of the projected type become the column headers; Id keeps its
            // name because the edit and delete handlers look the column up by it.
            dgvAdminProducts.DataSource = products.Select(p => new { p.Id, Անվանում = p.Name, Կատեգորիա = p.Category, Գին = p.Price, Քանակ = p.Stock }).ToList();
        }

        private void BuildReportsPage()
        {
            pageReports = new Panel();
            Panel topPanel = new Panel { Dock = DockStyle.Top, Height = 90, BackColor = Color.FromArgb(22, 24, 34) };
            lblTotalRev = new Label { Text = "Հասույթ: 0 ֏", Location = new Point(25, 30), AutoSize = true, Font = new Font("Segoe UI", 14f, FontStyle.Bold), ForeColor = Color.FromArgb(0, 206, 201) };
            lblTotalCount = new Label { Text = "Վաճառքներ: 0", Location = new Point(320, 30), AutoSize = true, Font = new Font("Segoe UI", 14f, FontStyle.Bold), ForeColor = Color.Gold };
            topPanel.Controls.Add(lblTotalRev); topPanel.Controls.Add(lblTotalCount);

            dgvReports = CreateStyledGrid();
            pageReports.Controls.Add(dgvReports);
            pageReports.Controls.Add(topPanel);
        }

        /// <summary>
        /// Rebinds the report grid to all sales and recomputes the revenue and count labels from
        /// the same list.
        /// </summary>
        private void RefreshReportsView()
        {
            dgvReports.DataSource = null;
            // Date and amount are turned into strings here, so these columns sort as text rather
            // than as dates or numbers.
            dgvReports.DataSource = salesHistory.Select(s => new { N = s.SaleId, Ամսաթիվ = s.Date.ToString("yyyy-MM-dd HH:mm"), Ապրանք = s.ProductName, Քանակ = s.Quantity, Գումար = s.TotalPrice.ToString("N0") + " ֏" }).ToList();
            lblTotalRev.Text = $"Հասույթ: {salesHistory.Sum(s => s.TotalPrice):N0} ֏";
            lblTotalCount.Text = $"Վաճառքներ: {salesHistory.Count} հատ";
        }

        /// <summary>
        /// Every grid built here is read-only, selects whole rows and has no blank new row, so a
        /// selected row always refers to an existing item.
        /// </summary>
        private DataGridView CreateStyledGrid()
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = Color.FromArgb(20, 22, 30),
                BorderStyle = BorderStyle.None,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                ReadOnly = true,
                AllowUserToAddRows = false,
                RowHeadersVisible = false,
                EnableHeadersVisualStyles = false,
                ColumnHeadersDefaultCellStyle = { BackColor = Color.FromArgb(32, 35, 52), ForeColor = Color.White, Font = new Font("Segoe UI", 10f, FontStyle.Bold) },
                ColumnHeadersHeight = 35,
                DefaultCellStyle = { BackColor = Color.FromArgb(24, 26, 38), ForeColor = Color.White, SelectionBackColor = Color.FromArgb(108, 92, 231), SelectionForeColor = Color.White },
                RowTemplate = { Height = 30 }
            };
        }
    }
}
