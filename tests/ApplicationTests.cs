using System;
using System.Resources;
using System.Threading;
using Bat_to_Exe_Converter;
using Xunit;

namespace Program.Tests
{
    public class ApplicationTests
    {
        private static void RunOnStaThread(Action action)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the thread did not end");
            if (failure != null)
                throw new Exception("failed on the STA thread", failure);
        }

        // Runs the program as its entry point does, closing the main form once it is shown.
        private static Form1 RunMainClosingMainForm(Action<Form1> whenShown)
        {
            Form1 form = InstanceProvider.GetForms().GetMainForm();
            form.Shown += (sender, e) =>
            {
                whenShown(form);
                form.Close();
            };
            MyApplication.Main(new string[0]);
            return form;
        }

        [Fact]
        public void MainShowsForm1AsMainFormAndEndsWhenItCloses()
        {
            RunOnStaThread(() =>
            {
                bool shownAsMainForm = false;
                Form1 form = RunMainClosingMainForm(shown =>
                    shownAsMainForm = shown.Visible && InstanceProvider.GetApplication().ApplicationContext.MainForm == shown);

                Assert.True(shownAsMainForm);
                Assert.True(form.IsDisposed);
            });
        }

        [Fact]
        public void MainFormIsCreatedOnceRenewedAfterDisposeAndSetOnlyToNull()
        {
            RunOnStaThread(() =>
            {
                InstanceProvider.FormInstances forms = InstanceProvider.GetForms();
                Form1 first = forms.GetMainForm();
                Assert.Same(first, forms.GetMainForm());

                forms.SetMainForm(null);
                Assert.True(first.IsDisposed);
                Form1 second = forms.GetMainForm();
                Assert.NotSame(first, second);

                second.Dispose();
                Assert.NotSame(second, forms.GetMainForm());

                using (var other = new Form1())
                {
                    Assert.Throws<ArgumentException>(() => forms.SetMainForm(other));
                }
            });
        }

        [Fact]
        public void SettingsAreSavedWhenTheApplicationShutsDown()
        {
            RunOnStaThread(() =>
            {
                bool saved = false;
                SettingsAccess.GetSettings().SettingsSaving += (sender, e) => saved = true;

                RunMainClosingMainForm(shown => Assert.False(saved));

                Assert.True(saved);
            });
        }

        [Fact]
        public void MyInstancesAreOnePerThread()
        {
            object[] onThisThread = null;
            object[] againOnThisThread = null;
            object[] onOtherThread = null;
            Func<object[]> getAll = () => new object[]
            {
                InstanceProvider.GetComputer(),
                InstanceProvider.GetApplication(),
                InstanceProvider.GetUser(),
                InstanceProvider.GetWebServices()
            };

            RunOnStaThread(() =>
            {
                onThisThread = getAll();
                againOnThisThread = getAll();
            });
            RunOnStaThread(() => onOtherThread = getAll());

            for (int i = 0; i < onThisThread.Length; i++)
            {
                Assert.NotNull(onThisThread[i]);
                Assert.Same(onThisThread[i], againOnThisThread[i]);
                Assert.NotSame(onThisThread[i], onOtherThread[i]);
            }
        }

        [Fact]
        public void ResourceManagerFindsTheProgramsResourceSet()
        {
            ResourceManager resources = ResourceProvider.GetResourceManager();

            Assert.Null(resources.GetString("NotInTheSet"));
        }
    }
}
