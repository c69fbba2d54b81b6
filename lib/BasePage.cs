using System.Configuration;
using System.Web.UI;

namespace LORVETRO
{
    /// <summary>
    /// Base class of the site's pages.
    /// </summary>
    public class BasePage : Page
    {
        /// <summary>
        /// The URL of the images folder, for example "~/Images/", so that the file name can be appended.
        /// </summary>
        public string IMAGESFolder
        {
            get { return ConfigurationManager.AppSettings["IMAGES_FOLDER"]; }
        }
    }
}
