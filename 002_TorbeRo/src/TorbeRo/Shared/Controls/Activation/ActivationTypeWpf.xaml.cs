/*
 * A WPF user control that lets the user pick an activation kind with radio buttons, and exposes
 * its images, titles and descriptions as dependency properties for XAML binding. Each CLR setter
 * writes the dependency value and then raises PropertyChanged by name. The ShowFree and
 * FreeEnabled setters also move the selection from Free to Trial. SelectedActivationType reads the
 * buttons back: Free, then Trial, otherwise Pro.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Reflection;

namespace TorbeRo.Shared.Controls.Activation
{
    [Obfuscation]
    public partial class ActivationTypeWpf : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Free starts selected; the ShowFree and FreeEnabled setters may later move the selection
        /// to Trial.
        /// </summary>
        public ActivationTypeWpf()
        {
            InitializeComponent();
            rdbFree.Checked = true;
        }

        /// <summary>
        /// Registered without metadata, so reference-typed properties default to null and have no
        /// change callback. Values set by bindings, styles or XAML go straight through SetValue,
        /// skip the CLR setter, and so raise no PropertyChanged and run no side effects.
        /// </summary>
        public static readonly DependencyProperty CheckImageProperty =
            DependencyProperty.Register("CheckImage", typeof(ImageSource), typeof(ActivationTypeWpf));
        public ImageSource CheckImage
        {
            get { return (ImageSource)GetValue(CheckImageProperty); }
            // Raises PropertyChanged on every assignment, even when the new value equals the old
            // one.
            set
            {
                SetValue(CheckImageProperty, value);
                OnPropertyChanged("CheckImage");
            }
        }

        public static readonly DependencyProperty ShowFreeProperty =
            DependencyProperty.Register("ShowFree", typeof(Visibility), typeof(ActivationTypeWpf));
        /// <summary>
        /// The default is Visibility.Visible, because that is the enum's zero value, but the
        /// getter's default never triggers the setter logic below.
        /// </summary>
        public Visibility ShowFree
        {
            get { return (Visibility)GetValue(ShowFreeProperty); }
            set
            {
                SetValue(ShowFreeProperty, value);
                OnPropertyChanged("ShowFree");

                // Hidden and Collapsed both force Trial, so an invisible Free button cannot stay
                // selected. Setting Visible again does not reselect Free.
                if (value != Visibility.Visible)
                {
                    rdbTrial.Checked = true;
                }
            }
        }

        public static readonly DependencyProperty FreeEnabledProperty =
            DependencyProperty.Register("FreeEnabled", typeof(bool), typeof(ActivationTypeWpf));
        /// <summary>
        /// Defaults to false even though Free starts selected and fully opaque, because the setter
        /// logic only runs on an explicit assignment.
        /// </summary>
        public bool FreeEnabled
        {
            get { return (bool)GetValue(FreeEnabledProperty); }
            set
            {
                SetValue(FreeEnabledProperty, value);
                OnPropertyChanged("FreeEnabled");

                // Disabling moves the selection to Trial and fades rdbFree to half opacity.
                // Setting true later neither restores the opacity nor reselects Free.
                if (!value)
                {
                    rdbTrial.Checked = true;
                    rdbFree.Opacity = 0.5;
                }
            }
        }

        public static readonly DependencyProperty FreeImageProperty =
            DependencyProperty.Register("FreeImage", typeof(ImageSource), typeof(ActivationTypeWpf));
        public ImageSource FreeImage
        {
            get { return (ImageSource)GetValue(FreeImageProperty); }
            set
            {
                SetValue(FreeImageProperty, value);
                OnPropertyChanged("FreeImage");
            }
        }

        public static readonly DependencyProperty TrialImageProperty =
            DependencyProperty.Register("TrialImage", typeof(ImageSource), typeof(ActivationTypeWpf));
        public ImageSource TrialImage
        {
            get { return (ImageSource)GetValue(TrialImageProperty); }
            set
            {
                SetValue(TrialImageProperty, value);
                OnPropertyChanged("TrialImage");
            }
        }

        public static readonly DependencyProperty LicenseImageProperty =
            DependencyProperty.Register("LicenseImage", typeof(ImageSource), typeof(ActivationTypeWpf));
        public ImageSource LicenseImage
        {
            get { return (ImageSource)GetValue(LicenseImageProperty); }
            set
            {
                SetValue(LicenseImageProperty, value);
                OnPropertyChanged("LicenseImage");
            }
        }

        public static readonly DependencyProperty FreeTitleProperty =
            DependencyProperty.Register("FreeTitle", typeof(string), typeof(ActivationTypeWpf));
        public string FreeTitle
        {
            get { return (string)GetValue(FreeTitleProperty); }
            set
            {
                SetValue(FreeTitleProperty, value);
                OnPropertyChanged("FreeTitle");
            }
        }

        public static readonly DependencyProperty FreeDescriptionsProperty =
            DependencyProperty.Register("FreeDescriptions", typeof(string), typeof(ActivationTypeWpf));
        public string FreeDescriptions
        {
            get { return (string)GetValue(FreeDescriptionsProperty); }
            set
            {
                SetValue(FreeDescriptionsProperty, value);
                OnPropertyChanged("FreeDescriptions");
            }
        }

        public static readonly DependencyProperty TrialTitleProperty =
            DependencyProperty.Register("TrialTitle", typeof(string), typeof(ActivationTypeWpf));
        public string TrialTitle
        {
            get { return (string)GetValue(TrialTitleProperty); }
            set
            {
                SetValue(TrialTitleProperty, value);
                OnPropertyChanged("TrialTitle");
            }
        }

        public static readonly DependencyProperty TrialDescriptionsProperty =
            DependencyProperty.Register("TrialDescriptions", typeof(string), typeof(ActivationTypeWpf));
        public string TrialDescriptions
        {
            get { return (string)GetValue(TrialDescriptionsProperty); }
            set
            {
                SetValue(TrialDescriptionsProperty, value);
                OnPropertyChanged("TrialDescriptions");
            }
        }

        public static readonly DependencyProperty LicenseTitleProperty =
            DependencyProperty.Register("LicenseTitle", typeof(string), typeof(ActivationTypeWpf));
        public string LicenseTitle
        {
            get { return (string)GetValue(LicenseTitleProperty); }
            set
            {
                SetValue(LicenseTitleProperty, value);
                OnPropertyChanged("LicenseTitle");
            }
        }

        public static readonly DependencyProperty LicenseDescriptionsProperty =
            DependencyProperty.Register("LicenseDescriptions", typeof(string), typeof(ActivationTypeWpf));
        public string LicenseDescriptions
        {
            get { return (string)GetValue(LicenseDescriptionsProperty); }
            set
            {
                SetValue(LicenseDescriptionsProperty, value);
                OnPropertyChanged("LicenseDescriptions");
            }
        }

        /// <summary>
        /// Returns Pro whenever neither Free nor Trial is checked, and that includes the case where
        /// no button is checked at all.
        /// </summary>
        public ActivationType.ActivationKind SelectedActivationType
        {
            get
            {
                if (rdbFree.Checked)
                    return ActivationType.ActivationKind.Free;
                else if (rdbTrial.Checked)
                    return ActivationType.ActivationKind.Trial;
                else
                    return ActivationType.ActivationKind.Pro;            
            }
        }

		public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a NullReferenceException.
            PropertyChangedEventHandler tempPropertyChanged = this.PropertyChanged;

            if (tempPropertyChanged != null)
                tempPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
