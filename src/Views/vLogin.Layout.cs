/*
 * Builds the login page in code: texts bind to a new vmLogin, and a button menu and a hidden login
 * form share one grid row.
 */
namespace MivaRio.Views
{
    using Xamarin.Forms;

    using MivaRio.ViewModels;

    public partial class vLogin : ContentPage
    {
        #region attributes and properties

        static Image imgLogo;
        /// <summary>
        /// These fields are static, so all vLogin instances share them, and each
        /// InitializeComponent call replaces them.
        /// </summary>
        static Grid divMain;
        static Grid divLogin;

        static Entry txtusername;
        static Entry txtpassword;
        static Button btnLogin;

        #endregion
        #region functions
        /// <summary>
        /// Construye los controles de la página
        /// </summary>
        private void InitializeComponent()
        {
            this.Resources = new ResourceDictionary();
            this.Resources.Add("Accent", Color.FromRgb(150, 209, 255));
            this.SetBinding(Page.TitleProperty, new Binding("Title"));
            this.BindingContext = new vmLogin();

            var primary = (Color)Application.Current.Resources["Primary"];

            var grdMain = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = 20,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(10) },
                    new RowDefinition { Height = new GridLength(200) },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(10) },
                }
            };

            imgLogo = new Image { Source = "vsp" };
            imgLogo.SetValue(Grid.RowProperty, 1);
            imgLogo.SetValue(Grid.ColumnProperty, 0);
            imgLogo.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            imgLogo.SetValue(Image.AspectProperty, Aspect.AspectFill);
            imgLogo.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
            grdMain.Children.Add(imgLogo);

            var lblTitle = new Label() { Margin = new Thickness(10), Text = "Sample Watch Group\n(SWG)", FontFamily = "Rockwell Extra Bold", FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center };
            lblTitle.FontSize = 18;
            lblTitle.SetValue(Grid.RowProperty, 2);
            lblTitle.SetValue(Grid.ColumnProperty, 0);
            grdMain.Children.Add(lblTitle);

            divMain = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = 10,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                }
            };
            divMain.SetValue(Grid.RowProperty, 3);

            var btnNext = new Button
            {
                Margin = 5,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            btnNext.SetBinding(Button.TextProperty, new Binding("buttonText1"));
            btnNext.Clicked += Next_Clicked;
            btnNext.BackgroundColor = primary;
            btnNext.SetValue(Grid.RowProperty, 0);
            divMain.Children.Add(btnNext);


            var btnCheckList = new Button
            {
                Margin = 5,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            btnCheckList.SetValue(Grid.RowProperty, 1);
            btnCheckList.SetBinding(Button.TextProperty, new Binding("buttonText2"));
            btnCheckList.Clicked += CheckList_Clicked;
            divMain.Children.Add(btnCheckList);

            var btnRegisterNew = new Button
            {
                Margin = 5,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            btnRegisterNew.SetValue(Grid.RowProperty, 2);
            btnRegisterNew.SetBinding(Button.TextProperty, new Binding("buttonText3"));
            btnRegisterNew.Clicked += RegisterNew_Clicked;
            divMain.Children.Add(btnRegisterNew);

            grdMain.Children.Add(divMain);

            divLogin = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = 5,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(40) },
                    new RowDefinition { Height = new GridLength(40) },
                    new RowDefinition { Height = GridLength.Star },
                },
                IsVisible = false
            };
            divLogin.SetValue(Grid.RowProperty, 3);


            var label1 = new Label();
            label1.SetBinding(Label.TextProperty, new Binding("label1"));
            label1.VerticalTextAlignment = TextAlignment.Start;
            label1.HorizontalTextAlignment = TextAlignment.Start;
            label1.FontAttributes = FontAttributes.Bold;
            label1.FontSize = 18;
            label1.SetValue(Grid.RowProperty, 0);
            divLogin.Children.Add(label1);


            txtusername = new Entry() { VerticalOptions = LayoutOptions.StartAndExpand };
            txtusername.SetBinding(Entry.PlaceholderProperty, new Binding("label2"));
            txtusername.SetValue(Grid.RowProperty, 1);
            divLogin.Children.Add(txtusername);


            var label2 = new Label();
            label2.SetBinding(Label.TextProperty, new Binding("label3"));
            label2.VerticalTextAlignment = TextAlignment.Start;
            label2.HorizontalTextAlignment = TextAlignment.Start;
            label2.FontAttributes = FontAttributes.Bold;
            label2.FontSize = 18;
            label2.SetValue(Grid.RowProperty, 2);
            divLogin.Children.Add(label2);

            txtpassword = new Entry() { VerticalOptions = LayoutOptions.StartAndExpand, IsPassword = true };
            txtpassword.SetBinding(Entry.PlaceholderProperty, new Binding("label4"));
            txtpassword.SetValue(Grid.RowProperty, 3);
            divLogin.Children.Add(txtpassword);

            btnLogin = new Button();
            btnLogin.SetBinding(Button.TextProperty, new Binding("buttonText4"));
            btnLogin.SetValue(Grid.RowProperty, 4);
            btnLogin.VerticalOptions = LayoutOptions.FillAndExpand;
            btnLogin.HorizontalOptions = LayoutOptions.FillAndExpand;
            btnLogin.BackgroundColor = primary;
            btnLogin.Clicked += Login_Clicked;
            divLogin.Children.Add(btnLogin);

            var btnCancel = new Button();
            btnCancel.SetBinding(Button.TextProperty, new Binding("buttonText5"));
            btnCancel.SetValue(Grid.RowProperty, 5);
            btnCancel.VerticalOptions = LayoutOptions.FillAndExpand;
            btnCancel.HorizontalOptions = LayoutOptions.FillAndExpand;
            btnCancel.BackgroundColor = Color.Red;
            btnCancel.Clicked += Cancel_Clicked;
            divLogin.Children.Add(btnCancel);

            grdMain.Children.Add(divLogin);



            //----------------- Acerca de
            var grdacercade = new Grid
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = 5,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(5) },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(5) },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(5) },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                },
            };
            grdacercade.SetValue(Grid.RowProperty, 4);

            var captionSize = Device.GetNamedSize(NamedSize.Caption, typeof(Label));

            var lblmymd = new Label { Text = "MY", TextColor = Color.Blue, FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.End };
            lblmymd.FontSize = captionSize;
            lblmymd.SetValue(Grid.ColumnProperty, 1);
            lblmymd.HorizontalOptions = LayoutOptions.EndAndExpand;
            lblmymd.VerticalOptions = LayoutOptions.EndAndExpand;
            var tapmymd = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tapmymd.Tapped += TapGestureRecognizer_Tapped;
            lblmymd.GestureRecognizers.Add(tapmymd);
            grdacercade.Children.Add(lblmymd);

            var lblsepmymd = new Label { Text = "|", HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.EndAndExpand };
            lblsepmymd.SetValue(Grid.ColumnProperty, 2);
            grdacercade.Children.Add(lblsepmymd);

            var lblen = new Label { Text = "EN", TextColor = Color.Blue, FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.End };
            lblen.FontSize = captionSize;
            lblen.SetValue(Grid.ColumnProperty, 3);
            lblen.HorizontalOptions = LayoutOptions.StartAndExpand;
            lblen.VerticalOptions = LayoutOptions.EndAndExpand;
            var tapen = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tapen.Tapped += TapGestureRecognizer_Tapped_1;
            lblen.GestureRecognizers.Add(tapen);
            grdacercade.Children.Add(lblen);

            var lblsepenmd = new Label { Text = "|", HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.EndAndExpand };
            lblsepenmd.SetValue(Grid.ColumnProperty, 4);
            grdacercade.Children.Add(lblsepenmd);

            var lblmd = new Label { Text = "MD", HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.EndAndExpand, TextColor = Color.Blue, FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.End };
            lblmd.FontSize = captionSize;
            lblmd.SetValue(Grid.ColumnProperty, 5);
            var tapmd = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tapmd.Tapped += TapGestureRecognizer_Tapped_2;
            lblmd.GestureRecognizers.Add(tapmd);
            grdacercade.Children.Add(lblmd);

            var lblsepmdtm = new Label { Text = "|", HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.EndAndExpand };
            lblsepmdtm.SetValue(Grid.ColumnProperty, 6);
            grdacercade.Children.Add(lblsepmdtm);

            var lbltm = new Label { Text = "TM", HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.EndAndExpand, TextColor = Color.Blue, FontAttributes = FontAttributes.Bold, VerticalTextAlignment = TextAlignment.End };
            lbltm.FontSize = captionSize;
            lbltm.SetValue(Grid.ColumnProperty, 7);
            var taptm = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            taptm.Tapped += TapGestureRecognizer_Tapped_3;
            lbltm.GestureRecognizers.Add(taptm);
            grdacercade.Children.Add(lbltm);

            grdMain.Children.Add(grdacercade);

            var label3 = new Label { Text = "© Sample Watch Group 2022", Margin = 5, VerticalTextAlignment = TextAlignment.End, HorizontalTextAlignment = TextAlignment.Center };
            label3.SetValue(Grid.RowProperty, 5);
            label3.SetValue(Grid.ColumnProperty, 0);
            grdMain.Children.Add(label3);

            this.Content = grdMain;
        }
        #endregion
    }
}
