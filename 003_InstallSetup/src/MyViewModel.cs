/*
 * Holds the text values and the line image that the installer window binds to, and notifies
 * bindings when any of them changes. Every setter stores the value and raises PropertyChanged only
 * when the new value differs. Assigning the same value again therefore fires nothing and triggers
 * no refresh.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace Install_Setup
{
    /// <summary>
    /// 视图模型与视图进行数据交互
    /// </summary>
    public class MyViewModel : INotifyPropertyChanged
    {
        private string logoVariable;
        public string LogoVariable
        {
            get { return logoVariable; }
            set
            {
                // Strings compare by content, so an equal string built elsewhere counts as no
                // change and raises no event.
                if (logoVariable != value)
                {
                    logoVariable = value;
                    // The name passed must match the property name exactly, or bound controls will
                    // not refresh. A misspelled name still compiles but updates nothing.
                    OnPropertyChanged("LogoVariable");
                }
            }
        }
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        private string ver;
        public string Ver
        {
            get { return ver; }
            set
            {
                if (ver != value)
                {
                    ver = value;
                    OnPropertyChanged("Ver");
                }
            }
        }
        private string slogen;
        public string Slogen
        {
            get { return slogen; }
            set
            {
                if (slogen != value)
                {
                    slogen = value;
                    OnPropertyChanged("Slogen");
                }
            }
        }

        private string loadPath;
        public string LoadPath
        {
            get { return loadPath; }
            set
            {
                if (loadPath != value)
                {
                    loadPath = value;
                    OnPropertyChanged("LoadPath");
                }
            }
        }
        private string imageItem;
        public string ImageItem
        {
            get { return imageItem; }
            set
            {
                if (imageItem != value)
                {
                    imageItem = value;
                    OnPropertyChanged("ImageItem");
                }
            }
        }

        private string baifen;

        public string Baifen
        {
            get { return baifen; }
            set
            {
                if (baifen != value)
                {
                    baifen = value;
                    OnPropertyChanged("Baifen");
                }
            }
        }

        private string btnText;

        public string BtnText
        {
            get { return btnText; }
            set
            {
                if (btnText != value)
                {
                    btnText = value;
                    OnPropertyChanged("BtnText");
                }
            }
        }
        private string company;

        public string Company
        {
            get { return company; }
            set
            {
                if (company != value)
                {
                    company = value;
                    OnPropertyChanged("Company");
                }
            }
        }
        private string guideText;

        public string GuideText
        {
            get { return guideText; }
            set
            {
                if (guideText != value)
                {
                    guideText = value;
                    OnPropertyChanged("GuideText");
                }
            }
        }
        private string wordWpsImage;

        public string WordWpsImage
        {
            get { return wordWpsImage; }
            set
            {
                if (wordWpsImage != value)
                {
                    wordWpsImage = value;
                    OnPropertyChanged("WordWpsImage");
                }
            }
        }
        /// <summary>
        /// Unlike every other property here, this one holds a BitmapImage object instead of a
        /// string.
        /// </summary>
        private BitmapImage lineImage;

        public BitmapImage LineImage
        {
            get { return lineImage; }
            set
            {
                // BitmapImage does not overload the inequality operator, so this is a reference
                // check. A new object showing the same picture still raises the event, while the
                // same object changed in place does not.
                if (lineImage != value)
                {
                    lineImage = value;
                    OnPropertyChanged("LineImage");
                }
            }
        }


        /// <summary>
        /// Stays null until a binding or other handler subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call skips raising the event when there are no subscribers.
            // Handlers run synchronously on the thread that called the setter.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
