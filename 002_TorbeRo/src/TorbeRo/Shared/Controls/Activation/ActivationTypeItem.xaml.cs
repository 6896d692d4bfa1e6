/*
 * Defines one WPF activation option tile whose group name, check mark image, icon, title,
 * description and checked state are dependency properties that XAML can bind and style. Each CLR
 * wrapper writes its dependency property and then raises INotifyPropertyChanged with that
 * property's name. The two notification paths are separate: dependency property change tracking
 * covers every write, while PropertyChanged covers only writes made through the wrappers.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TorbeRo.Shared.Controls.Activation
{
    /// <summary>
    /// Interaction logic for ActivationTypeItem.xaml
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public partial class ActivationTypeItem : UserControl, INotifyPropertyChanged
    {
        public ActivationTypeItem()
        {
            // Loads the XAML part of this control, which is expected to bind to the properties
            // below.
            InitializeComponent();
        }

        #region GroupName Property

        /// <summary>
        /// Registered without metadata, so the string properties start as null until assigned.
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty = DependencyProperty.Register("GroupName", typeof(string), typeof(ActivationTypeItem));

        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            // PropertyChanged is raised only when the value is set through this wrapper; bindings
            // and styles write the dependency property directly and bypass it. The event fires
            // even when the new value equals the old one.
            set { SetValue(GroupNameProperty, value); OnPropertyChanged("GroupName"); }
        }
        #endregion

        #region CheckImage Property

        public static readonly DependencyProperty CheckImageProperty = DependencyProperty.Register("CheckImage", typeof(ImageSource), typeof(ActivationTypeItem));

        public ImageSource CheckImage
        {
            get { return (ImageSource)GetValue(CheckImageProperty); }
            set { SetValue(CheckImageProperty, value); OnPropertyChanged("CheckImage"); }
        }
        #endregion

        #region Image Property

        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ImageSource), typeof(ActivationTypeItem));

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); OnPropertyChanged("Image"); }
        }
        #endregion

        #region Title Property

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(ActivationTypeItem));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); OnPropertyChanged("Title"); }
        }
        #endregion

        #region Description Property

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(ActivationTypeItem));

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); OnPropertyChanged("Description"); }
        }
        #endregion

        #region Checked Property

        /// <summary>
        /// Registered without metadata, so it starts false until set.
        /// </summary>
        public static readonly DependencyProperty CheckedProperty = DependencyProperty.Register("Checked", typeof(bool), typeof(ActivationTypeItem));

        public bool Checked
        {
            get { return (bool)GetValue(CheckedProperty); }
            set { SetValue(CheckedProperty, value); OnPropertyChanged("Checked"); }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The delegate is copied to a local before the null test, so a handler removed on another
        /// thread between the test and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
