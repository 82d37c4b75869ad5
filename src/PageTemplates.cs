namespace MivaRio
{
    /// <summary>Loads the "PageDefault" control template: the page's content on white.</summary>
    public class PageDefaultTemplate
    {
        public object[] parentValues;
        public App root;

        public object LoadDataTemplate() => App.WhiteContentTemplate.CreateContent();
    }

    /// <summary>Loads the control template of every ContentPage: the page's content as it is.</summary>
    public class ContentPageTemplate
    {
        public object[] parentValues;
        public App root;

        public object LoadDataTemplate() => App.PlainContentTemplate.CreateContent();
    }
}
