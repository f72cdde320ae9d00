/*
 * Describes one report page: its index, the list of sibling pages, the data and plugin it uses,
 * and the page type that renders it. Setting PageVisible raises PropertyChanged, even when the
 * value is unchanged.
 */
using System;
using System.ComponentModel;
using Reports.Interfaces;
using WData.Interfaces;

namespace Reports.Helper
{
    public class ReportPageInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private bool _PageVisible = true;
        public int PageIndex { get; set; }
        /// <summary>
        /// Stays null when the constructor without a page list is used.
        /// </summary>
        public BindingList<ReportPageInfo> Pages { get; private set; }
        public ReportInfoHolder ReportInfoHolder { get; set; }
        public Type CertificatePageType { get; set; }
        public IWizardObject WizardObject { get; set; }
        public IReportPlugin IReport { get; set; }

        public bool PageVisible
        {
            get
            {
                return _PageVisible;
            }
            set
            {
                _PageVisible = value;
                OnPropertyChanged("PageVisible");
            }
        }

        public ReportPageInfo(IReportPlugin iReport, IWizardObject iwizardObject, ReportInfoHolder reportInfoHolder, Type certificateType)
        {
            this.CertificatePageType = certificateType;
            this.IReport = iReport;
            this.WizardObject = iwizardObject;
            this.ReportInfoHolder = reportInfoHolder;
        }

        public ReportPageInfo(IReportPlugin iReport, IWizardObject iwizardObject, ReportInfoHolder reportInfoHolder, Type certificateType, BindingList<ReportPageInfo> _pages) : this(iReport, iwizardObject, reportInfoHolder, certificateType)
        {
            this.Pages = _pages;
        }
        /// <summary>
        /// Creates a temporary page of CertificatePageType, passing this info to its constructor,
        /// so that type must derive from CertificatePage and accept a ReportPageInfo. The result is
        /// read before the page is disposed.
        /// </summary>
        public bool CalculateContinuousPage()
        {
            CertificatePage page = (CertificatePage) Activator.CreateInstance(CertificatePageType, this);
            bool bBool = page.CalculateContinuousPage();

            ReportUtils.DisposePage(page);
            page.Dispose();

            return bBool;
        }

            /// <summary>
            /// Same as the parameterless overload, but passes the given number on to the page's
            /// calculation.
            /// </summary>
            public bool CalculateContinuousPage(int i)
        {
            CertificatePage page = (CertificatePage)Activator.CreateInstance(CertificatePageType, this);
            bool bBool = page.CalculateContinuousPage(i);
            ReportUtils.DisposePage(page);
            page.Dispose();
            return bBool;
        }

        private void OnPropertyChanged(string properyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(properyName));
        }
    }
}
