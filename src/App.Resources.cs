/*
 * Builds the app's shared resources in code: icon glyphs, colors, templates and styles, with Set
 * and PerPlatform creating the setters.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using System.Net.NetworkInformation;


namespace MivaRio
{
    public partial class App : Application
    {
        /// <summary>
        /// Colors must be added before the styles that read them through resources["Primary"],
        /// since the indexer fails on a missing key.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            Resources = resources;

            var iconFontFamily = new OnPlatform<string>();
            iconFontFamily.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = "fa-regular-400.ttf#Font Awesome 6 Free Regular" });
            iconFontFamily.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = "Font Awesome 6 Free Regular" });
            iconFontFamily.Platforms.Add(new On { Platform = new List<string> { "UWP" }, Value = "fa-regular-400.ttf#Font Awesome 6 Free Regular" });
            resources.Add("IconFontFamily", iconFontFamily);

            resources.Add("IconExclamation", "!");
            resources.Add("IconHashtag", "#");
            resources.Add("IconDollarSign", "$");
            resources.Add("IconPercent", "%");
            resources.Add("IconAsterisk", "*");
            resources.Add("IconPlus", "+");
            resources.Add("Icon_0", "0");
            resources.Add("Icon_1", "1");
            resources.Add("Icon_2", "2");
            resources.Add("Icon_3", "3");
            resources.Add("Icon_4", "4");
            resources.Add("Icon_5", "5");
            resources.Add("Icon_6", "6");
            resources.Add("Icon_7", "7");
            resources.Add("Icon_8", "8");
            resources.Add("Icon_9", "9");
            resources.Add("IconLessThan", "<");
            resources.Add("IconEquals", "=");
            resources.Add("IconGreaterThan", ">");
            resources.Add("IconQuestion", "?");
            resources.Add("IconAt", "@");
            resources.Add("Icona", "A");
            resources.Add("Iconb", "B");
            resources.Add("Iconc", "C");
            resources.Add("Icond", "D");
            resources.Add("Icone", "E");
            resources.Add("Iconf", "F");
            resources.Add("Icong", "G");
            resources.Add("Iconh", "H");
            resources.Add("Iconi", "I");
            resources.Add("Iconj", "J");
            resources.Add("Iconk", "K");
            resources.Add("Iconl", "L");
            resources.Add("Iconm", "M");
            resources.Add("Iconn", "N");
            resources.Add("Icono", "O");
            resources.Add("Iconp", "P");
            resources.Add("Iconq", "Q");
            resources.Add("Iconr", "R");
            resources.Add("Icons", "S");
            resources.Add("Icont", "T");
            resources.Add("Iconu", "U");
            resources.Add("Iconv", "V");
            resources.Add("Iconw", "W");
            resources.Add("Iconx", "X");
            resources.Add("Icony", "Y");
            resources.Add("Iconz", "Z");
            resources.Add("IconFolderClosed", "\uE185");
            resources.Add("IconNotdef", "\uE1FE");
            resources.Add("IconHeart", "♥");
            resources.Add("IconStar", "⭐");
            resources.Add("IconUser", "\uF007");
            resources.Add("IconClock", "\uF017");
            resources.Add("IconRectangleList", "\uF022");
            resources.Add("IconFlag", "\uF024");
            resources.Add("IconBookmark", "\uF02E");
            resources.Add("IconImage", "\uF03E");
            resources.Add("IconPenToSquare", "\uF044");
            resources.Add("IconCircleXmark", "\uF057");
            resources.Add("IconCircleCheck", "\uF058");
            resources.Add("IconCircleQuestion", "\uF059");
            resources.Add("IconEye", "\uF06E");
            resources.Add("IconEyeSlash", "\uF070");
            resources.Add("IconCalendarDays", "\uF073");
            resources.Add("IconComment", "\uF075");
            resources.Add("IconFolder", "\uF07B");
            resources.Add("IconFolderOpen", "\uF07C");
            resources.Add("IconChartBar", "\uF080");
            resources.Add("IconComments", "\uF086");
            resources.Add("IconStarHalf", "\uF089");
            resources.Add("IconLemon", "\uF094");
            resources.Add("IconCreditCard", "\uF09D");
            resources.Add("IconHardDrive", "\uF0A0");
            resources.Add("IconHandPointRight", "\uF0A4");
            resources.Add("IconHandPointLeft", "\uF0A5");
            resources.Add("IconHandPointUp", "☝");
            resources.Add("IconHandPointDown", "\uF0A7");
            resources.Add("IconCopy", "\uF0C5");
            resources.Add("IconFloppyDisk", "\uF0C7");
            resources.Add("IconSquare", "■");
            resources.Add("IconEnvelope", "✉");
            resources.Add("IconPaste", "\uF0EA");
            resources.Add("IconLightbulb", "\uF0EB");
            resources.Add("IconBell", "\uF0A2");
            resources.Add("IconHospital", "\uF0F8");
            resources.Add("IconSquarePlus", "\uF0FE");
            resources.Add("IconCircle", "●");
            resources.Add("IconFaceSmile", "\uF118");
            resources.Add("IconFaceFrown", "☹");
            resources.Add("IconFaceMeh", "\uF11A");
            resources.Add("IconKeyboard", "⌨");
            resources.Add("IconCalendar", "\uF133");
            resources.Add("IconCirclePlay", "\uF01D");
            resources.Add("IconSquareMinus", "\uF146");
            resources.Add("IconSquareCheck", "☑");
            resources.Add("IconShareFromSquare", "\uF045");
            resources.Add("IconCompass", "\uF14E");
            resources.Add("IconSquareCaretDown", "\uF150");
            resources.Add("IconSquareCaretUp", "\uF151");
            resources.Add("IconSquareCaretRight", "\uF152");
            resources.Add("IconFile", "\uF016");
            resources.Add("IconFileLines", "\uF0F6");
            resources.Add("IconThumbsUp", "\uF087");
            resources.Add("IconThumbsDown", "\uF088");
            resources.Add("IconSun", "☀");
            resources.Add("IconMoon", "⏾");
            resources.Add("IconSquareCaretLeft", "\uF191");
            resources.Add("IconCircleDot", "\uF192");
            resources.Add("IconBuilding", "\uF0F7");
            resources.Add("IconFilePdf", "\uF1C1");
            resources.Add("IconFileWord", "\uF1C2");
            resources.Add("IconFileExcel", "\uF1C3");
            resources.Add("IconFilePowerpoint", "\uF1C4");
            resources.Add("IconFileImage", "\uF1C5");
            resources.Add("IconFileZipper", "\uF1C6");
            resources.Add("IconFileAudio", "\uF1C7");
            resources.Add("IconFileVideo", "\uF1C8");
            resources.Add("IconFileCode", "\uF1C9");
            resources.Add("IconLifeRing", "\uF1CD");
            resources.Add("IconPaperPlane", "\uF1D8");
            resources.Add("IconFutbol", "⚽");
            resources.Add("IconNewspaper", "\uF1EA");
            resources.Add("IconBellSlash", "\uF1F6");
            resources.Add("IconCopyright", "©");
            resources.Add("IconClosedCaptioning", "\uF20A");
            resources.Add("IconObjectGroup", "\uF247");
            resources.Add("IconObjectUngroup", "\uF248");
            resources.Add("IconNoteSticky", "\uF249");
            resources.Add("IconClone", "\uF24D");
            resources.Add("IconHourglassHalf", "\uF252");
            resources.Add("IconHourglass", "⏳");
            resources.Add("IconHandBackFist", "\uF255");
            resources.Add("IconHand", "✋");
            resources.Add("IconHandScissors", "\uF257");
            resources.Add("IconHandLizard", "\uF258");
            resources.Add("IconHandSpock", "\uF259");
            resources.Add("IconHandPointer", "\uF25A");
            resources.Add("IconHandPeace", "✌");
            resources.Add("IconRegistered", "®");
            resources.Add("IconCalendarPlus", "\uF271");
            resources.Add("IconCalendarMinus", "\uF272");
            resources.Add("IconCalendarXmark", "\uF273");
            resources.Add("IconCalendarCheck", "\uF274");
            resources.Add("IconMap", "\uF278");
            resources.Add("IconMessage", "\uF27A");
            resources.Add("IconCirclePause", "\uF28B");
            resources.Add("IconCircleStop", "\uF28D");
            resources.Add("IconFontAwesome", "\uF2B4");
            resources.Add("IconHandshake", "\uF2B5");
            resources.Add("IconEnvelopeOpen", "\uF2B6");
            resources.Add("IconAddressBook", "\uF2B9");
            resources.Add("IconAddressCard", "\uF2BB");
            resources.Add("IconCircleUser", "\uF2BD");
            resources.Add("IconIdBadge", "\uF2C1");
            resources.Add("IconIdCard", "\uF2C2");
            resources.Add("IconWindowMaximize", "\uF2D0");
            resources.Add("IconWindowMinimize", "\uF2D1");
            resources.Add("IconWindowRestore", "\uF2D2");
            resources.Add("IconSnowflake", "❄");
            resources.Add("IconTrashCan", "\uF014");
            resources.Add("IconImages", "\uF302");
            resources.Add("IconClipboard", "\uF328");
            resources.Add("IconCircleDown", "\uF01A");
            resources.Add("IconCircleLeft", "\uF190");
            resources.Add("IconCircleRight", "\uF18E");
            resources.Add("IconCircleUp", "\uF01B");
            resources.Add("IconGem", "\uF3A5");
            resources.Add("IconMoneyBill1", "\uF3D1");
            resources.Add("IconRectangleXmark", "\uF2D4");
            resources.Add("IconChessBishop", "♝");
            resources.Add("IconChessKing", "♚");
            resources.Add("IconChessKnight", "♞");
            resources.Add("IconChessPawn", "♟");
            resources.Add("IconChessQueen", "♛");
            resources.Add("IconChessRook", "♜");
            resources.Add("IconSquareFull", "⬛");
            resources.Add("IconCommentDots", "\uF27B");
            resources.Add("IconFaceSmileWink", "\uF4DA");
            resources.Add("IconFaceAngry", "\uF556");
            resources.Add("IconFaceDizzy", "\uF567");
            resources.Add("IconFaceFlushed", "\uF579");
            resources.Add("IconFaceFrownOpen", "\uF57A");
            resources.Add("IconFaceGrimace", "\uF57F");
            resources.Add("IconFaceGrin", "\uF580");
            resources.Add("IconFaceGrinWide", "\uF581");
            resources.Add("IconFaceGrinBeam", "\uF582");
            resources.Add("IconFaceGrinBeamSweat", "\uF583");
            resources.Add("IconFaceGrinHearts", "\uF584");
            resources.Add("IconFaceGrinSquint", "\uF585");
            resources.Add("IconFaceGrinSquintTears", "\uF586");
            resources.Add("IconFaceGrinStars", "\uF587");
            resources.Add("IconFaceGrinTears", "\uF588");
            resources.Add("IconFaceGrinTongue", "\uF589");
            resources.Add("IconFaceGrinTongueSquint", "\uF58A");
            resources.Add("IconFaceGrinTongueWink", "\uF58B");
            resources.Add("IconFaceGrinWink", "\uF58C");
            resources.Add("IconFaceKiss", "\uF596");
            resources.Add("IconFaceKissBeam", "\uF597");
            resources.Add("IconFaceKissWinkHeart", "\uF598");
            resources.Add("IconFaceLaugh", "\uF599");
            resources.Add("IconFaceLaughBeam", "\uF59A");
            resources.Add("IconFaceLaughSquint", "\uF59B");
            resources.Add("IconFaceLaughWink", "\uF59C");
            resources.Add("IconFaceMehBlank", "\uF5A4");
            resources.Add("IconFaceRollingEyes", "\uF5A5");
            resources.Add("IconFaceSadCry", "\uF5B3");
            resources.Add("IconFaceSadTear", "\uF5B4");
            resources.Add("IconFaceSmileBeam", "\uF5B8");
            resources.Add("IconStarHalfStroke", "\uF5C0");
            resources.Add("IconFaceSurprise", "\uF5C2");
            resources.Add("IconFaceTired", "\uF5C8");

            var pageDefault = new ControlTemplate();
            var pageDefaultLoader = new PageDefaultTemplate();
            pageDefaultLoader.parentValues = new object[] { pageDefault, resources, this };
            pageDefaultLoader.root = this;
            ((IDataTemplate)pageDefault).LoadTemplate = pageDefaultLoader.LoadDataTemplate;
            resources.Add("PageDefault", pageDefault);

            var contentPageStyle = new Style(typeof(ContentPage)) { ApplyToDerivedTypes = true };
            var controlTemplateSetter = new Setter { Property = TemplatedPage.ControlTemplateProperty };
            var contentPageTemplate = new ControlTemplate();
            var contentPageTemplateLoader = new ContentPageTemplate();
            contentPageTemplateLoader.parentValues = new object[] { contentPageTemplate, controlTemplateSetter, contentPageStyle, resources, this };
            contentPageTemplateLoader.root = this;
            ((IDataTemplate)contentPageTemplate).LoadTemplate = contentPageTemplateLoader.LoadDataTemplate;
            controlTemplateSetter.Value = contentPageTemplate;
            contentPageStyle.Setters.Add(controlTemplateSetter);
            contentPageStyle.Setters.Add(Set(Page.PaddingProperty, PerPlatform(new Thickness(0), new Thickness(0, 20, 0, 0))));
            contentPageStyle.Setters.Add(Set(Page.BackgroundImageProperty, "bg_one_v2"));
            resources.Add(contentPageStyle);

            resources.Add("Primary", Color.FromHex("#00002C"));
            resources.Add("PrimaryDark", Color.FromHex("#1976D2"));
            resources.Add("Accent", Color.FromHex("#FCF49B"));
            resources.Add("LightBackgroundColor", Color.FromHex("#FAFAFA"));
            resources.Add("DarkBackgroundColor", Color.FromHex("#C0C0C0"));
            resources.Add("MediumGrayTextColor", Color.FromHex("#4D4D4D"));
            resources.Add("LightTextColor", Color.FromHex("#999999"));
            resources.Add("DarkButtonBackground", Color.FromHex("#999999"));
            resources.Add("NavButtonBackground", Color.LightBlue);

            resources.Add(new Style(typeof(NavigationPage))
            {
                Setters =
                {
                    Set(NavigationPage.BarBackgroundColorProperty, resources["Primary"]),
                    Set(NavigationPage.BarTextColorProperty, Color.White),
                }
            });

            resources.Add("PageStyle", new Style(typeof(ContentPage))
            {
                Setters =
                {
                    Set(VisualElement.BackgroundColorProperty, Color.Transparent),
                }
            });

            var commonStates = new VisualStateGroup { Name = "CommonStates" };
            commonStates.States.Add(new VisualState
            {
                Name = "Normal",
                Setters = { Set(VisualElement.BackgroundColorProperty, resources["Primary"]) }
            });
            commonStates.States.Add(new VisualState
            {
                Name = "Disabled",
                Setters = { Set(VisualElement.BackgroundColorProperty, Color.FromHex("#332196F3")) }
            });
            commonStates.States.Add(new VisualState
            {
                Name = "Return",
                Setters =
                {
                    Set(VisualElement.BackgroundColorProperty, Color.Red),
                    Set(Button.FontAttributesProperty, FontAttributes.Bold),
                    Set(Button.FontSizeProperty, PerPlatform(14d, 18d)),
                }
            });
            var visualStateGroups = new VisualStateGroupList();
            visualStateGroups.Add(commonStates);

            resources.Add(new Style(typeof(Button))
            {
                Setters =
                {
                    Set(Button.TextColorProperty, Color.White),
                    Set(VisualStateManager.VisualStateGroupsProperty, visualStateGroups),
                }
            });

            resources.Add("MainPage_Title", new Style(typeof(Label))
            {
                Setters =
                {
                    Set(Label.FontSizeProperty, PerPlatform(18d, 18d)),
                    Set(Label.FontAttributesProperty, FontAttributes.Bold),
                    Set(VisualElement.BackgroundColorProperty, resources["Primary"]),
                    Set(Label.TextColorProperty, Color.White),
                    Set(Label.HorizontalTextAlignmentProperty, TextAlignment.Center),
                    Set(Label.VerticalTextAlignmentProperty, TextAlignment.Center),
                    Set(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand),
                    Set(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand),
                    Set(VisualElement.HeightRequestProperty, 40d),
                }
            });

            resources.Add("LabelTitle", new Style(typeof(Label))
            {
                Setters =
                {
                    Set(Label.FontAttributesProperty, FontAttributes.Bold),
                    Set(Label.FontSizeProperty, PerPlatform(16d, 16d)),
                    Set(Label.TextColorProperty, Color.Black),
                    Set(Label.HorizontalTextAlignmentProperty, TextAlignment.Start),
                    Set(Label.VerticalTextAlignmentProperty, TextAlignment.Center),
                    Set(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand),
                    Set(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand),
                    Set(VisualElement.HeightRequestProperty, 30d),
                    Set(Label.PaddingProperty, new Thickness(2)),
                }
            });

            resources.Add("LabelMenu", new Style(typeof(Label))
            {
                Setters =
                {
                    Set(Label.FontAttributesProperty, FontAttributes.Bold),
                    Set(Label.FontSizeProperty, PerPlatform(16d, 16d)),
                    Set(VisualElement.BackgroundColorProperty, Color.Transparent),
                    Set(Label.TextColorProperty, Color.Black),
                    Set(Label.HorizontalTextAlignmentProperty, TextAlignment.Start),
                    Set(Label.VerticalTextAlignmentProperty, TextAlignment.Center),
                    Set(VisualElement.HeightRequestProperty, 50d),
                    Set(Label.PaddingProperty, new Thickness(2)),
                }
            });

            resources.Add("LabelSubMenu", new Style(typeof(Label))
            {
                Setters =
                {
                    Set(Label.FontAttributesProperty, FontAttributes.Bold),
                    Set(Label.FontSizeProperty, PerPlatform(14d, 14d)),
                    Set(VisualElement.BackgroundColorProperty, Color.Transparent),
                    Set(Label.TextColorProperty, Color.Black),
                    Set(Label.HorizontalTextAlignmentProperty, TextAlignment.Start),
                    Set(Label.VerticalTextAlignmentProperty, TextAlignment.Center),
                    Set(VisualElement.HeightRequestProperty, 50d),
                    Set(Label.PaddingProperty, new Thickness(2)),
                }
            });

            resources.Add("LabelInput", new Style(typeof(Label))
            {
                Setters =
                {
                    Set(Label.FontAttributesProperty, FontAttributes.Bold),
                    Set(Label.FontSizeProperty, PerPlatform(14d, 14d)),
                    Set(VisualElement.BackgroundColorProperty, Color.Transparent),
                    Set(Label.TextColorProperty, Color.Black),
                    Set(Label.HorizontalTextAlignmentProperty, TextAlignment.Start),
                    Set(Label.VerticalTextAlignmentProperty, TextAlignment.Start),
                    Set(Label.PaddingProperty, new Thickness(2)),
                }
            });

            resources.Add("PickerNormal", new Style(typeof(Picker))
            {
                Setters =
                {
                    Set(Picker.FontSizeProperty, PerPlatform(16d, 16d)),
                    Set(Picker.TextColorProperty, Color.Black),
                    Set(Picker.HorizontalTextAlignmentProperty, TextAlignment.Start),
                    Set(Picker.VerticalTextAlignmentProperty, TextAlignment.Center),
                    Set(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand),
                    Set(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand),
                }
            });

            resources.Add("FABPrimary", new Style(typeof(Button))
            {
                Setters =
                {
                    Set(Button.CornerRadiusProperty, 100),
                    Set(VisualElement.BackgroundColorProperty, resources["DarkButtonBackground"]),
                    Set(VisualElement.HeightRequestProperty, 70d),
                    Set(VisualElement.WidthRequestProperty, 70d),
                    Set(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand),
                    Set(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand),
                    Set(Button.PaddingProperty, new Thickness(15)),
                    Set(View.MarginProperty, new Thickness(0, 0, 0, 15)),
                    Set(Button.CornerRadiusProperty, PerPlatform(100, 35)),
                }
            });

            resources.Add("MainPage_Button", new Style(typeof(Button))
            {
                Setters =
                {
                    Set(VisualElement.BackgroundColorProperty, PerPlatform(Color.LightGray, Color.LightGray)),
                    Set(Button.TextColorProperty, PerPlatform(Color.Black, Color.Black)),
                    Set(Button.FontAttributesProperty, PerPlatform(FontAttributes.Bold, FontAttributes.Bold)),
                    Set(Button.FontSizeProperty, PerPlatform(14d, 18d)),
                }
            });

            resources.Add("BlueButtonStyle", new Style(typeof(Button))
            {
                Setters =
                {
                    Set(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand),
                    Set(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand),
                    Set(VisualElement.BackgroundColorProperty, resources["Primary"]),
                    Set(Button.BorderColorProperty, resources["Primary"]),
                    Set(Button.BorderRadiusProperty, 5),
                    Set(Button.BorderWidthProperty, 5d),
                    Set(Button.TextColorProperty, PerPlatform(Color.White, Color.White)),
                    Set(Button.FontSizeProperty, PerPlatform(18d, 18d)),
                }
            });

            resources.Add("RedButtonStyle", new Style(typeof(Button))
            {
                Setters =
                {
                    Set(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand),
                    Set(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand),
                    Set(VisualElement.BackgroundColorProperty, Color.Red),
                    Set(Button.BorderColorProperty, Color.Red),
                    Set(Button.BorderRadiusProperty, 5),
                    Set(Button.BorderWidthProperty, 5d),
                    Set(Button.TextColorProperty, PerPlatform(Color.White, Color.White)),
                    Set(Button.FontSizeProperty, PerPlatform(18d, 18d)),
                }
            });

            resources.Add("BlackButtonStyle", new Style(typeof(Button))
            {
                Setters =
                {
                    Set(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand),
                    Set(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand),
                    Set(VisualElement.BackgroundColorProperty, Color.Black),
                    Set(Button.BorderColorProperty, Color.Black),
                    Set(Button.BorderRadiusProperty, 5),
                    Set(Button.BorderWidthProperty, 5d),
                    Set(Button.TextColorProperty, PerPlatform(Color.White, Color.White)),
                    Set(Button.FontSizeProperty, PerPlatform(18d, 18d)),
                }
            });

            resources.Add(new Style(typeof(Entry))
            {
                Setters =
                {
                    Set(Entry.TextColorProperty, PerPlatform(Color.Black, Color.Black)),
                    Set(VisualElement.BackgroundColorProperty, PerPlatform(Color.White, Color.White)),
                }
            });

            resources.Add(new Style(typeof(Picker))
            {
                Setters =
                {
                    Set(Picker.TextColorProperty, PerPlatform(Color.Black, Color.Black)),
                    Set(VisualElement.BackgroundColorProperty, PerPlatform(Color.White, Color.White)),
                }
            });

            resources.Add(new Style(typeof(DatePicker))
            {
                Setters =
                {
                    Set(DatePicker.TextColorProperty, PerPlatform(Color.Black, Color.Black)),
                    Set(VisualElement.BackgroundColorProperty, PerPlatform(Color.White, Color.White)),
                }
            });

            resources.Add(new Style(typeof(CheckBox))
            {
                Setters =
                {
                    Set(CheckBox.ColorProperty, PerPlatform(Color.Black, Color.Black)),
                }
            });

            Resources = resources;
        }

        private static Setter Set(BindableProperty property, object value)
        {
            return new Setter { Property = property, Value = value };
        }

        /// <summary>
        /// Gives values only for Android and iOS, unlike IconFontFamily, which also lists UWP.
        /// </summary>
        private static OnPlatform<T> PerPlatform<T>(T android, T iOS)
        {
            var value = new OnPlatform<T>();
            value.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = android });
            value.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = iOS });
            return value;
        }
    }
}
