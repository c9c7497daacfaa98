/*
 * Lists person duty templates in a table and handles their deletion prompt. The view passes the
 * inner grid of maingridandstats to the view model, which fills the table from a short-lived
 * database context and opens PersonDutyTemplateV with PersonDutyTemplateVM for single items.
 */
using Lantavex.UI.Desktop;
using Csbehere.Utils;
using JalnoTro;
using Csbehere.Properties;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Csbehere.CommonControls;

namespace Csbehere.Modules.PersonDutyTemplates
{
    /// <summary>
    /// Interaction logic for PersonDutyTemplatesV.xaml
    /// </summary>
    [PersonDutyTemplatesModuleInfo]
    public partial class PersonDutyTemplatesV : UserControl
    {
        public PersonDutyTemplatesV()
        {
            InitializeComponent();
            this.DataContext = new PersonDutyTemplatesVM(maingridandstats.InnerGrid);
        }
    }

    class PersonDutyTemplatesVM : Csbehere.Modules.TableVMBase<persondutytemplate, PersonDutyTemplateV, PersonDutyTemplateVM>
    {
        public PersonDutyTemplatesVM(DataGrid maingrid) : base(maingrid)
        {
        }

        protected override string GenericTitle => Csbehere.Properties.Labels.SablonyUvazku;

        protected override void FillItems()
        {
            // The ObservableCollection constructor enumerates the query inside the using block,
            // and Include loads personduties eagerly, so each template's employments stay readable
            // after the context is disposed.
            using (var dbctx = new CsbehereDbContext())
            {
                Items = new System.Collections.ObjectModel.ObservableCollection<persondutytemplate>(
                    dbctx.persondutytemplates.Include(pd => pd.personduties).OrderBy(pd => pd.name)
                    );
            }
        }
                
        protected override bool DeleteWarning()
        {           
            using (var dbctx = new CsbehereDbContext())
            {
                // Looks for any employment that points to one of the selected templates. If one
                // exists, only the first one found is named in the warning; for example, deleting
                // two templates that both have employments names a single employment.
                var templateids = SelectedItemsTyped.Select(pg => pg.persondutytemplateid).ToArray();
                var asigned = dbctx.personduties.FirstOrDefault(pd => templateids.Any(pdtid=>pdtid==pd.persondutytemplateid));
                if (asigned != null)
                {
                    return System.Windows.MessageBox.Show(string.Format(Csbehere.Properties.Labels.SablonaMaPrirazeneUvazky, asigned.name),
                        Csbehere.Properties.Labels.OdstraneniSablon, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
                }

                // Without assigned employments, a plain confirmation lists every selected template
                // name, joined with commas.
                return System.Windows.MessageBox.Show(string.Format(Csbehere.Properties.Labels.OpravduOdstranitSablonu,
                                                      string.Join(", ", SelectedItemsTyped.Select(i => i.name)))
                                                      ,Csbehere.Properties.Labels.OdstraneniSablon, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes;
            }

        }
    }
}
