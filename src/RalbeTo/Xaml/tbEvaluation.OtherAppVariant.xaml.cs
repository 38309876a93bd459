/*
 * Builds a three-page swipe carousel in code: evaluation questions, a competitive analysis table,
 * and business development activities with two text entries. The constructor loads the brand, shop
 * and survey records for the given survey key and binds a NestedList of the selected activities to
 * the activity list. Each page has a save and a delete button. The evaluation save collects
 * answers, items and analysis rows from every activity, checks them, writes them to the local
 * database, exports a report PDF and replaces the carousel with the pending list. The other two
 * saves write only their own section. nestedList is the shared state: the constructor sets it,
 * CheckData and BDbtn_Clicked reread it from itemList's binding context, and the remaining
 * handlers read it directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using RalbeTo.Database;
using RalbeTo.Helper;
using RalbeTo.Model;
using RalbeTo.Report;
using RalbeTo.Service;
using RalbeTo.Shared;
using Xamarin.Forms.Internals;
using Plugin.DeviceInfo;

namespace RalbeTo.Xaml
{
    using SurveyInfo = tbSurvey;

    public partial class tbEvaluation : CarouselPage
    {
        /// <summary>
        /// Local database access, used for every read, save and delete on these pages.
        /// </summary>
        Service.DBService ws = new Service.DBService();
        /// <summary>
        /// Server calls used by CheckData for the session check and for proposal submission.
        /// </summary>
        Service.RestService rs = new Service.RestService();
        StaffDW staffDetails = null;
        /// <summary>
        /// Staff key from the constructor; competitive analysis and BD saves pass it on, and the
        /// pending list page is built from it after an evaluation save.
        /// </summary>
        string syskey = string.Empty;
        /// <summary>
        /// First set from the survey record, then overwritten during each evaluation save by every
        /// activity's tSurveyCode, so later saves use the last activity's code.
        /// </summary>
        string SurveyCode;      
        ListAllOthersList _lstSelectedOtherslist;
        ListOftbQuestions objtbquestions;
        /// <summary>
        /// These three lists are rebuilt on each evaluation save and hold exactly what that save
        /// writes.
        /// </summary>
        List<ListOftbQuestions> lstCompleteQuest;
        List<ListOfTbItems> lstCompleteItem;
        List<ListOfTbCompetitiveAnalysis> lstCompeteAnalysis;
        NestedList nestedList;
        /// <summary>
        /// time is timeIn with seconds appended, so "09:30" becomes "09:30:00"; the evaluation save
        /// stamps it on every collected question. Both stay empty when no timeIn is passed.
        /// </summary>
        string time = "", timeOut = "";

        /// <summary>
        /// These control fields are assigned only by InitializeComponent, so it must run before
        /// anything reads them.
        /// </summary>
        ContentPage tbSurvey;
        Image imgEval;
        StackLayout questionlist;
        Button evlDel;
        Button evlBtn;
        ContentPage tbCompete;
        Image imgCA;
        StackLayout stocklist;
        Button CAdelBtn;
        Button CAbtn;
        ContentPage tbIdeas;
        Image imgBD;
        ListView itemList;
        Entry txtBxRemark;
        Entry txtBxOtherText;
        Button BDdlt;
        Button BDbtn;

        /// <summary>
        /// InitializeComponent runs first so the controls exist. The brand record's cSyskey then
        /// locates the shop and its tSyskey locates the survey. If the lookups return null, the
        /// dereferences that follow throw.
        /// </summary>
        public tbEvaluation(string staffSyskey, string curSurveySyskey, tbSurvey.srvyStateAt srvyState, List<ListOfTbRetailActivity> _lstSelectedActivitys, string pageName = "", string timeIn = "")
        {
            InitializeComponent();
            syskey = staffSyskey;
            if (!string.IsNullOrEmpty(timeIn))
            {
                // Example: timeIn "14:05" gives time "14:05:00", while timeOut takes the device
                // clock at construction.
                time = timeIn + ":00";
                timeOut = DateTime.Now.TimeOfDay.ToString();
            }
            tbSrvyBrand tbbrand = ws.GetSingleData(nameof(tbSrvyBrand), curSurveySyskey) as tbSrvyBrand;
            retailShop rtl = ws.GetSingleData(nameof(retailShop), tbbrand.cSyskey) as retailShop;
            tbSurvey cursrvy = ws.GetSingleData(nameof(tbSurvey), tbbrand.tSyskey) as tbSurvey;
            SurveyCode = cursrvy.cSurveyCode;
            if (srvyState == SurveyInfo.srvyStateAt.Progress)
            {
                // InitializeComponent adds exactly one recognizer to this arrow, so in the
                // Progress state this removes its tap handling entirely.
                imgEval.GestureRecognizers.RemoveAt(0);
            }
            // The shared background replaces the image file names set in InitializeComponent.
            tbIdeas.BackgroundImage = SurveyInfo.curBackground;
            tbSurvey.BackgroundImage = SurveyInfo.curBackground;
            tbCompete.BackgroundImage = SurveyInfo.curBackground;
            // itemList's ItemsSource is bound to "listActivities", so this context supplies the
            // rows. CheckData and BDbtn_Clicked read nestedList back from here.
            nestedList = new NestedList(_lstSelectedActivitys, tbbrand);
            itemList.BindingContext = nestedList;
        }

        /// <summary>
        /// Builds all three pages in code. Each page uses star rows of 8/84/8 (title, scrolling
        /// content, button bar) and star columns of 7.18/85/7.18, with arrows in the outer columns.
        /// Pages are added to Children in the order evaluation, competitive analysis, business
        /// development, and that order sets the swipe order. The two text entries are created here
        /// and write nothing on their own; BDbtn_Clicked reads them.
        /// </summary>
        void InitializeComponent()
        {
            Color barColor = Color.FromRgb(0, 53, 9);
            Color headerColor = Color.FromRgb(253, 253, 0);
            Color entryColor = Color.FromRgb(206, 222, 237);

            NavigationPage.SetHasNavigationBar(this, false);

            // Evaluation page
            tbSurvey = new ContentPage { BackgroundImage = "Resource/Drawable/Menubg3Green.png" };
            Grid evalGrid = new Grid();
            evalGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            evalGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(84, GridUnitType.Star) });
            evalGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            evalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });
            evalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });
            evalGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });

            Label evalTitle = new Label { Text = "Evaluation", HorizontalTextAlignment = TextAlignment.Center, TextColor = Color.White, FontSize = 26, FontFamily = "Arial", FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center };
            Grid.SetRow(evalTitle, 0);
            Grid.SetColumn(evalTitle, 1);
            evalGrid.Children.Add(evalTitle);

            imgEval = new Image { Source = "Resources/Drawable/arrowR.png", HorizontalOptions = LayoutOptions.End };
            Grid.SetRow(imgEval, 0);
            Grid.SetColumn(imgEval, 2);
            TapGestureRecognizer evalTap = new TapGestureRecognizer();
            evalTap.Tapped += TapGestureRecognizer_Tapped;
            imgEval.GestureRecognizers.Add(evalTap);
            evalGrid.Children.Add(imgEval);

            ScrollView evalScroll = new ScrollView();
            Grid.SetColumnSpan(evalScroll, 3);
            Grid.SetRow(evalScroll, 1);
            Grid evalContent = new Grid();
            Grid.SetColumnSpan(evalContent, 3);
            Grid.SetRow(evalContent, 1);
            evalContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            evalContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Star) });
            questionlist = new StackLayout { Orientation = StackOrientation.Vertical, Margin = new Thickness(10, 0, 10, 0) };
            Grid.SetRow(questionlist, 0);
            Grid.SetColumn(questionlist, 0);
            evalContent.Children.Add(questionlist);
            evalScroll.Content = evalContent;
            evalGrid.Children.Add(evalScroll);

            StackLayout evalBar = new StackLayout { Orientation = StackOrientation.Horizontal, BackgroundColor = barColor };
            Grid.SetRow(evalBar, 2);
            Grid.SetColumnSpan(evalBar, 3);
            evlDel = new Button { Image = "Resources/drawable/delete.png", BackgroundColor = barColor, HorizontalOptions = LayoutOptions.EndAndExpand };
            evlDel.Clicked += evlDel_Clicked;
            evalBar.Children.Add(evlDel);
            evlBtn = new Button { Image = "Resources/drawable/save.png", BackgroundColor = barColor, HorizontalOptions = LayoutOptions.StartAndExpand };
            evlBtn.Clicked += evlBtn_Clicked;
            evalBar.Children.Add(evlBtn);
            evalGrid.Children.Add(evalBar);

            tbSurvey.Content = evalGrid;
            Children.Add(tbSurvey);

            // Competitive analysis page
            tbCompete = new ContentPage { BackgroundImage = "Resource/Drawable/Menubg3Green.jpg" };
            Grid competeGrid = new Grid();
            competeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            competeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(84, GridUnitType.Star) });
            competeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            competeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });
            competeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });
            competeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });

            Label competeTitle = new Label { Text = "Competitive Analysis", HorizontalTextAlignment = TextAlignment.Center, TextColor = Color.White, FontSize = 26, FontFamily = "Arial", FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center };
            Grid.SetRow(competeTitle, 0);
            Grid.SetColumn(competeTitle, 1);
            competeGrid.Children.Add(competeTitle);

            imgCA = new Image { Source = "Resources/Drawable/arrowR.png", HorizontalOptions = LayoutOptions.End };
            Grid.SetRow(imgCA, 0);
            Grid.SetColumn(imgCA, 2);
            TapGestureRecognizer competeNextTap = new TapGestureRecognizer();
            competeNextTap.Tapped += TapGestureRecognizer_Tapped_1;
            imgCA.GestureRecognizers.Add(competeNextTap);
            competeGrid.Children.Add(imgCA);

            Image competeBack = new Image { Source = "Resources/Drawable/arrowL.png" };
            Grid.SetRow(competeBack, 0);
            Grid.SetColumn(competeBack, 0);
            TapGestureRecognizer competeBackTap = new TapGestureRecognizer();
            competeBackTap.Tapped += TapGestureRecognizer_Tapped_2;
            competeBack.GestureRecognizers.Add(competeBackTap);
            competeGrid.Children.Add(competeBack);

            ScrollView competeScroll = new ScrollView();
            Grid.SetColumnSpan(competeScroll, 3);
            Grid.SetRow(competeScroll, 1);
            Grid competeContent = new Grid();
            Grid.SetColumnSpan(competeContent, 3);
            Grid.SetRow(competeContent, 1);
            competeContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            competeContent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            competeContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            competeContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            competeContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            competeContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });

            string[] competeHeaders = { "Brands", "Retail Price", "W/S Price", "Activity" };
            for (int col = 0; col < competeHeaders.Length; col++)
            {
                Label header = new Label { Text = competeHeaders[col], HorizontalTextAlignment = TextAlignment.Center, TextColor = headerColor, FontSize = 15, FontFamily = "Arial", FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center };
                Grid.SetRow(header, 0);
                Grid.SetColumn(header, col);
                competeContent.Children.Add(header);
            }

            stocklist = new StackLayout { Orientation = StackOrientation.Vertical, Margin = new Thickness(10, 0, 10, 0) };
            Grid.SetRow(stocklist, 1);
            Grid.SetColumn(stocklist, 0);
            Grid.SetColumnSpan(stocklist, 4);
            competeContent.Children.Add(stocklist);
            competeScroll.Content = competeContent;
            competeGrid.Children.Add(competeScroll);

            StackLayout competeBar = new StackLayout { Orientation = StackOrientation.Horizontal, BackgroundColor = barColor };
            Grid.SetRow(competeBar, 2);
            Grid.SetColumnSpan(competeBar, 3);
            CAdelBtn = new Button { Image = "Resources/drawable/delete.png", BackgroundColor = barColor, HorizontalOptions = LayoutOptions.EndAndExpand };
            CAdelBtn.Clicked += CAdelBtn_Clicked;
            competeBar.Children.Add(CAdelBtn);
            CAbtn = new Button { Image = "Resources/drawable/save.png", BackgroundColor = barColor, HorizontalOptions = LayoutOptions.StartAndExpand };
            CAbtn.Clicked += CAbtn_Clicked;
            competeBar.Children.Add(CAbtn);
            competeGrid.Children.Add(competeBar);

            tbCompete.Content = competeGrid;
            Children.Add(tbCompete);

            // Business development page
            tbIdeas = new ContentPage { BackgroundImage = "Resource/Drawable/Menubg3Green.jpg" };
            Grid ideasGrid = new Grid();
            ideasGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            ideasGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(84, GridUnitType.Star) });
            ideasGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            ideasGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });
            ideasGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(85, GridUnitType.Star) });
            ideasGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7.18, GridUnitType.Star) });

            Label ideasTitle = new Label { Text = "Business Development", HorizontalTextAlignment = TextAlignment.Center, TextColor = Color.White, FontSize = 26, FontFamily = "Arial", FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center };
            Grid.SetRow(ideasTitle, 0);
            Grid.SetColumn(ideasTitle, 1);
            ideasGrid.Children.Add(ideasTitle);

            imgBD = new Image { Source = "Resources/Drawable/arrowL.png", HorizontalOptions = LayoutOptions.Start };
            Grid.SetRow(imgBD, 0);
            Grid.SetColumn(imgBD, 0);
            TapGestureRecognizer ideasBackTap = new TapGestureRecognizer();
            ideasBackTap.Tapped += TapGestureRecognizer_Tapped_3;
            imgBD.GestureRecognizers.Add(ideasBackTap);
            ideasGrid.Children.Add(imgBD);

            Grid ideasContent = new Grid();
            Grid.SetColumnSpan(ideasContent, 3);
            Grid.SetRow(ideasContent, 1);
            ideasContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            ideasContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50, GridUnitType.Star) });
            ideasContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            ideasContent.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            ideasContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });
            ideasContent.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(65, GridUnitType.Star) });

            Label activitiesLabel = new Label { Text = "Activities", HorizontalTextAlignment = TextAlignment.Center, TextColor = headerColor, FontSize = 18, FontFamily = "Arial", Margin = new Thickness(15, 0, 0, 0) };
            Grid.SetRow(activitiesLabel, 0);
            Grid.SetColumn(activitiesLabel, 0);
            ideasContent.Children.Add(activitiesLabel);

            ScrollView activityScroll = new ScrollView();
            Grid.SetRow(activityScroll, 1);
            Grid.SetColumn(activityScroll, 0);
            Grid.SetColumnSpan(activityScroll, 2);
            itemList = new ListView
            {
                BackgroundColor = Color.Transparent,
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = Color.White,
                Margin = new Thickness(15, 0, 15, 0),
                ItemTemplate = new DataTemplate(() => new ViewCell())
            };
            Grid.SetRow(itemList, 1);
            Grid.SetColumn(itemList, 0);
            Grid.SetColumnSpan(itemList, 2);
            itemList.SetBinding(ListView.ItemsSourceProperty, "listActivities");
            activityScroll.Content = itemList;
            ideasContent.Children.Add(activityScroll);

            Label remarkLabel = new Label { Text = "Remark :", FontSize = 18, TextColor = headerColor, Margin = new Thickness(15, 0, 0, 0) };
            Grid.SetRow(remarkLabel, 2);
            Grid.SetColumn(remarkLabel, 0);
            ideasContent.Children.Add(remarkLabel);

            txtBxRemark = new Entry { Placeholder = " Enter Remark", TextColor = Color.Black, BackgroundColor = entryColor, Margin = new Thickness(0, 0, 15, 0) };
            Grid.SetRow(txtBxRemark, 2);
            Grid.SetColumn(txtBxRemark, 1);
            txtBxRemark.TextChanged += txtBxRemark_TextChanged;
            ideasContent.Children.Add(txtBxRemark);

            txtBxOtherText = new Entry { Placeholder = " ", TextColor = Color.Black, BackgroundColor = entryColor, Margin = new Thickness(0, 0, 15, 0) };
            Grid.SetRow(txtBxOtherText, 3);
            Grid.SetColumn(txtBxOtherText, 1);
            txtBxOtherText.TextChanged += txtBxOtherText_TextChanged;
            ideasContent.Children.Add(txtBxOtherText);
            ideasGrid.Children.Add(ideasContent);

            StackLayout ideasBar = new StackLayout { Orientation = StackOrientation.Horizontal, BackgroundColor = barColor };
            Grid.SetRow(ideasBar, 2);
            Grid.SetColumnSpan(ideasBar, 3);
            BDdlt = new Button { Image = "Resources/drawable/delete.png", BackgroundColor = barColor, HorizontalOptions = LayoutOptions.EndAndExpand };
            BDdlt.Clicked += BDdlt_Clicked;
            ideasBar.Children.Add(BDdlt);
            BDbtn = new Button { Image = "Resources/drawable/save.png", BackgroundColor = barColor, HorizontalOptions = LayoutOptions.StartAndExpand };
            BDbtn.Clicked += BDbtn_Clicked;
            ideasBar.Children.Add(BDbtn);
            ideasGrid.Children.Add(ideasBar);

            tbIdeas.Content = ideasGrid;
            Children.Add(tbIdeas);
        }
        
        /// <summary>
        /// Runs on every appearance, not only the first. CheckData is async void, so this returns
        /// before any network work finishes, and exceptions from that work are not seen here.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            CheckData();
        }
        /// <summary>
        /// For each activity whose cActSyskey equals the first activity's key (looked up again on
        /// every iteration), and only when online with a session check returning (true, true), the
        /// method reads the activity's proposal. If question "098" has answers, it first sends a
        /// receive call carrying the proposal's response latitude and longitude. It then submits
        /// the proposal whether or not that question has answers.
        /// </summary>
        async void CheckData()
        {
            nestedList = itemList.BindingContext as NestedList;
            foreach (ListOfTbRetailActivity act in nestedList.listActivities)
            {
                if (act.cActSyskey == new ActivityController().GetFirstActivity().cSyskey)
                {
                    if (await DependencyService.Get<ICheckNetwork>().isConnectToInternet())
                    {
                        // Item1 and Item2 must both be true before anything is sent.
                        var tup = rs.CheckIsSessionActive(ZENVAROClientSetting.Current.UressKey);
                        if (tup.Item1)
                        {
                            if (tup.Item2)
                            {
                                // taskTPObj must hold an lstProposal here; otherwise the cast
                                // yields null and the next line throws.
                                var Taskproposal = act.taskTPObj as lstProposal;
                                    ListOftbQuestions questionlist = Taskproposal.objtbQuestions.Find(x => x.cQuestSysKey == "098");
                                    if (questionlist.lstAnswers.Count > 0)
                                    {
                                        RecievedProposal rp = new RecievedProposal();
                                        rp.UserReceivedLatitude = Taskproposal.resLatitude;
                                        rp.UserReceivedLongitude = Taskproposal.resLongitude;
                                        rs.ReceiveProposal(ZENVAROClientSetting.Current.RecieveProposalURL, Taskproposal.syskey, rp);
                                    }
                                await rs.SubmitProposal(ZENVAROClientSetting.Current.SubmitProposalURL, Taskproposal.syskey,Taskproposal);
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Collects the evaluation answers, items and competitive analysis rows from every
        /// activity, validates them, and only then saves and reports. Several checks leave the
        /// method early with nothing written.
        /// </summary>
        void evlBtn_Clicked(object sender, EventArgs e)
        {
            ListOftbQuestions user;
            ListOftbQuestions date;
            ListOftbQuestions cusName;

            ListOftbQuestions fullname;
            ListOftbQuestions userstatecode;
            ListOftbQuestions supervisorStatecode;
            ListOftbQuestions clientName = null;
            ListOftbQuestions bdAgency = null;
            ListOftbQuestions expStartDate;
            ListOftbQuestions expFinishDate;

            ListAllOthersList surveyeval;
            ListAllOthersList surveycondition;
            ListAllOthersList iDeaOfBD;
            ListAllOthersList saleAreaType;

            // Fresh lists on every click, so data from an earlier failed attempt is not carried
            // into this save.
            lstCompleteQuest = new List<ListOftbQuestions>();
            lstCompleteItem = new List<ListOfTbItems>();
            lstCompeteAnalysis = new List<ListOfTbCompetitiveAnalysis>();
            var ls = nestedList.listActivities;
            foreach (ListOfTbRetailActivity group in ls)
            {
                // Each activity overwrites the field, so the saves, reports and file name below
                // use the last activity's code.
                SurveyCode = group.tSurveyCode;
                var lLS = group.listTbQuestions;
                foreach (ListOftbQuestions gp in lLS)
                {
                    objtbquestions = new ListOftbQuestions();

                    // Answers are matched by their exact label text, including the trailing colon
                    // and space. A label that differs in any character leaves its variable null.
                    user = gp.lstAnswers.Find(o => o.cAnswerName == "User Name: ");
                    date = gp.lstAnswers.Find(o => o.cAnswerName == "Date: ");
                    cusName = gp.lstAnswers.Find(o => o.cAnswerName == "Store Name: ");
                    fullname = gp.lstAnswers.Find(o => o.cAnswerName == "Full Name: ");
                    userstatecode = gp.lstAnswers.Find(o => o.cAnswerName == "Your State Code: ");
                    supervisorStatecode = gp.lstAnswers.Find(o => o.cAnswerName == "Supervisor State Code: ");
                    clientName = gp.lstAnswers.Find(o => o.cAnswerName == "Client Name: ");
                    bdAgency = gp.lstAnswers.Find(o => o.cAnswerName == "BDAgency: ");
                    expStartDate = gp.lstAnswers.Find(o => o.cAnswerName == "Exp.Sart Date: ");
                    expFinishDate = gp.lstAnswers.Find(o => o.cAnswerName == "Exp.Completion Date: ");

                    surveyeval = gp.lstOtherAnswers.Find(o => o.cAnswerKeyName == "Consolidated eval");
                    surveycondition = gp.lstOtherAnswers.Find(o => o.cAnswerKeyName == "SurveyCondition");
                    saleAreaType = gp.lstOtherAnswers.Find(o => o.cAnswerKeyName == "SalesType");

                    // Only this question is copied into a new record. The earlier lookups run for
                    // every question, but only this branch uses them.
                    if (gp.cQuestSysKey == "008") //for Agency or Individual
                    {
                        objtbquestions.cTaskSyskey = gp.cTaskSyskey;
                        objtbquestions.cExtTaskSyskey = gp.cExtTaskSyskey;
                        objtbquestions.cActSyskey = gp.cActSyskey;
                        objtbquestions.cExtActSyskey = gp.cExtActSyskey;
                        objtbquestions.cQuestSysKey = gp.cQuestSysKey;
                        objtbquestions.bIsTaskCompleted = true;
                        objtbquestions.timeIn = gp.timeIn;
                        objtbquestions.timeOut = gp.timeOut;

                        // Each group of answers is copied only when all of its members were found.
                        // Example: a date found without a supervisor state code adds neither.
                        if (date != null && supervisorStatecode != null)
                        {
                            objtbquestions.lstAnswers.Add(date);
                            objtbquestions.lstAnswers.Add(supervisorStatecode);
                        }
                        if (cusName != null && fullname != null && userstatecode != null)
                        {
                            objtbquestions.lstAnswers.Add(cusName);
                            objtbquestions.lstAnswers.Add(fullname);
                            objtbquestions.lstAnswers.Add(userstatecode);
                        }
                        if (clientName != null && bdAgency != null && expStartDate != null && expFinishDate != null)
                        {
                            objtbquestions.lstAnswers.Add(clientName);
                            objtbquestions.lstAnswers.Add(bdAgency);
                            objtbquestions.lstAnswers.Add(expStartDate);
                            objtbquestions.lstAnswers.Add(expFinishDate);
                        }

                        // Without the "Consolidated eval" answer the whole handler returns at
                        // once, with nothing saved and no message shown.
                        if (surveyeval != null)
                        {
                            objtbquestions.lstOtherAnswers.Add(surveyeval);
                        }
                        else { return; }

                        if (surveycondition != null)
                        {
                            objtbquestions.lstOtherAnswers.Add(surveycondition);
                        }
                        if (saleAreaType != null)
                        {
                            objtbquestions.lstOtherAnswers.Add(saleAreaType);
                        }
                        // Every collected question now has bIsTaskCompleted true and at least one
                        // other answer.
                        lstCompleteQuest.Add(objtbquestions);
                    }
                }

                //For Brand and Price
                iDeaOfBD = null;
                // Validation pass: every item flagged tIsItem must carry an "Ideas of BD" answer.
                // The alert text depends on bdAgency and clientName as left by the last question
                // scanned, and the handler returns without saving.
                foreach (ListOfTbItems gp1 in group.listTbItems)
                {
                    if (gp1.tIsItem)
                    {
                        iDeaOfBD = gp1.lstOtherAnswers.Find(o => o.cItemName == "Ideas of BD");
                        if (iDeaOfBD == null)
                        {
                            if (bdAgency != null && clientName != null)
                            {
                                UserDialogs.Instance.Alert("A Client has to be selected on BD Page.");
                            }
                            else { UserDialogs.Instance.Alert("A Client and Retailer has to be selected on BD Page."); }

                            return;
                        }
                    }
                }

                // Items are copied only after the check above has passed for this activity.
                foreach (ListOfTbItems gp1 in group.listTbItems)
                {
                    if (gp1.tIsItem)
                    {
                        lstCompleteItem.Add(gp1);
                    }
                }
                //For CompeteAnalysis
                foreach (ListOfTbCompetitiveAnalysis comAnalysis in group.listTbCompetiveAnalysis)
                {
                    // Rows named "Comment" are left out of the saved analysis.
                    if (comAnalysis.cOCName != "Comment")
                    {
                        lstCompeteAnalysis.Add(comAnalysis);
                    }
                }
            }

            //For Saving Data After Clicking SaveBtn
            bool isValid = false;
            // Each pass overwrites isValid, so the last question decides the result. Every
            // collected question was built complete with at least one other answer, so isValid
            // ends true exactly when lstCompleteQuest is non-empty. An empty list leaves it false
            // and shows "Please Complete This Task".
            foreach (ListOftbQuestions questch in lstCompleteQuest)
            {
                // All collected questions get the constructor's time as timeIn, replacing whatever
                // they carried.
                questch.timeIn = time;
                if (questch.bIsTaskCompleted == true)
                {
                    if (questch.lstOtherAnswers.Count > 0)
                    {
                        isValid = true;
                    }
                    else { isValid = false; }
                }
                else { isValid = false; }
            }
            if (isValid)
            {
                
                var answerlist = lstCompleteQuest.Find(y => y.cQuestSysKey == "004");
            if (answerlist != null)
            {
            answerlist.timeIn = DateTime.Now.TimeOfDay.ToString();
            answerlist.timeOut = DateTime.Now.TimeOfDay.Add(TimeSpan.FromMilliseconds(100.1)).ToString();
            }

            // The questions, items and analysis rows are written first. Then the survey's
            // completed tasks and BD price are updated for SurveyCode.
            ws.GenericSave(nameof(ListOftbQuestions), lstCompleteQuest);
                ws.GenericSave(nameof(ListOfTbItems), lstCompleteItem);
                ws.GenericSave(nameof(ListOfTbCompetitiveAnalysis), lstCompeteAnalysis);
                ws.UpdateTbSurveyCompletedTasks(SurveyCode);
                ws.UpdateBdPrice(SurveyCode);

                // The KPI report is stored in ReportData.CurrentMetaReport before the survey
                // report reads it for the PDF export.
                Report.MobileReport report = new Report.MobileReport(SurveyCode);
                ReportData.CurrentMetaReport = report.Generate(ZENVAROApp.enumReportType.KPI_REPORT);
                // Any exception in the lookup, export, file save or alert is swallowed. Navigation
                // to the pending list still happens, but the success message may not be shown.
                try
                {
                    var lstCompltedMySurvey = ws.GetCompletedTask(SurveyCode); //filter current mySurvey Task as complete;
                    surveyreport sre = new surveyreport(ReportData.CurrentMetaReport);
                    byte[] bytes = sre.ExportToPdfOffline(ZENVAROApp.enumReportType.SURVEY_REPORT, SurveyCode);
                    if (bytes != null)
                    {
                        // The PDF file is named after the completed survey's code.
                        DependencyService.Get<ISave>().SaveToViaOtherApp(lstCompltedMySurvey.cSurveyCode, bytes, null, "pdf", "path");
                    }
                    if (lstCompltedMySurvey != null)
                    {
                        UserDialogs.Instance.Alert("Successfully Saved \n Survey Code = " + lstCompltedMySurvey.cSurveyCode);
                    }
                    else { UserDialogs.Instance.Alert("Successfuly Saved"); }
                }
                catch (Exception) { }

                // Instead of navigating, the carousel drops all three pages and shows the pending
                // list as its only child.
                tbPendinglist pl = new tbPendinglist(syskey);
                this.SetValue(NavigationPage.HasNavigationBarProperty, false);
                this.Children.Clear();
                this.Children.Add(pl);
            }
            else
            {
                UserDialogs.Instance.Alert("Please Complete This Task", "Data Error", "OK");
            }

        }

        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
        }

        void TapGestureRecognizer_Tapped_1(System.Object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Runs once per activity: copies field by field every row not named "Comment" into new
        /// objects, saves them under the staff key and SurveyCode, then regenerates the KPI report
        /// and exports the PDF. Each activity shows its own alert, so three activities produce
        /// three alerts.
        /// </summary>
        void CAbtn_Clicked(System.Object sender, EventArgs e)
        {
            foreach (ListOfTbRetailActivity item in nestedList.listActivities)
            {
                ObservableCollection<ListOfTbCompetitiveAnalysis> lstTBL_CompetiveAnalysis = new ObservableCollection<ListOfTbCompetitiveAnalysis>();
                ListOfTbCompetitiveAnalysis tblQuest;

                foreach (ListOfTbCompetitiveAnalysis question in item.listTbCompetiveAnalysis)
                {
                    if (question.cOCName != "Comment")
                    {
                        tblQuest = new ListOfTbCompetitiveAnalysis();
                        tblQuest.cFrontPrice = question.cFrontPrice;
                        tblQuest.cDisplayPrice = question.cDisplayPrice;     
                        tblQuest.cFrontPriceType = question.cFrontPriceType;
                        tblQuest.cDisplayPriceType = question.cDisplayPriceType;
                        tblQuest.comment = question.comment;
                        tblQuest.cOCCode = question.cOCCode;
                        tblQuest.cOCName = question.cOCName;
                        tblQuest.cOCNamePa = question.cOCNamePa;
                        tblQuest.cOCNamePa = question.cOCNamePa;
                        tblQuest.cOCPhoto = question.cOCPhoto;
                        tblQuest.cOCSyskey = question.cOCSyskey;
                        tblQuest.cQuestSyskey = question.cQuestSyskey;
                        tblQuest.cRemark = question.cRemark;
                        tblQuest.cSyskey = question.cSyskey;
                        tblQuest.cTaskSyskey = question.cTaskSyskey;
                        tblQuest.cTbTaskSyskey = question.cTbTaskSyskey;
                        tblQuest.listOtherCompetitiveBrand = question.listOtherCompetitiveBrand;
                        tblQuest.lstOtherAnswers = question.lstOtherAnswers;
                        tblQuest.nIndex = question.nIndex;
                        tblQuest.nType = question.nType;
                        lstTBL_CompetiveAnalysis.Add(tblQuest);
                    }
                }
                ws.saveCompeteAnalysis(syskey, lstTBL_CompetiveAnalysis, SurveyCode);

                Report.MobileReport report = new Report.MobileReport(SurveyCode);
                ReportData.CurrentMetaReport = report.Generate(ZENVAROApp.enumReportType.KPI_REPORT);
                // Export failures are swallowed, so the alert below still appears.
                try
                {
                    var lstCompltedMySurvey = ws.GetCompletedTask(SurveyCode); //filter current mySurvey Task as complete;
                    surveyreport sre = new surveyreport(ReportData.CurrentMetaReport);
                    byte[] bytes = sre.ExportToPdfOffline(ZENVAROApp.enumReportType.SURVEY_REPORT, SurveyCode);
                    if (bytes != null)
                    {
                        DependencyService.Get<ISave>().SaveToViaOtherApp(lstCompltedMySurvey.cSurveyCode, bytes, null, "pdf", "path");
                    }
                }
                catch (Exception) { }
                // The count covers only the rows copied for this activity. An activity with
                // nothing but "Comment" rows reports that there is no data.
                if (lstTBL_CompetiveAnalysis.Count > 0)
                {
                    UserDialogs.Instance.Alert("Successfully Saved");
                }
                else
                {
                    UserDialogs.Instance.Alert("There is no Data to Save");
                }
            }
        }

        void evlDel_Clicked(System.Object sender, System.EventArgs e)
        {
            var param = nestedList;
            // Passes the whole NestedList to the delete call, covering every activity at once.
            ws.deleteEvaluation(param);
        }

        void CAdelBtn_Clicked(System.Object sender, EventArgs e)
        {
            // Deletes every activity's analysis rows, including the "Comment" rows that the save
            // skips.
            foreach (ListOfTbRetailActivity item in nestedList.listActivities)
            {
                ws.deleteCompetiveAnalysis(item.listTbCompetiveAnalysis);
            }
        }

        /// <summary>
        /// Caps the remark at 500 characters. Setting Text raises TextChanged again, but the second
        /// pass finds a length of 500 and stops. Example: pasting 520 characters keeps the first
        /// 500.
        /// </summary>
        void txtBxRemark_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            int max_length = 500;
            if (txtBxRemark.Text.Length > max_length)
            {
                txtBxRemark.Text = txtBxRemark.Text.Substring(0, max_length);
            }
        }
        /// <summary>
        /// Same 500-character cap as the remark entry, applied to the other-text entry.
        /// </summary>
        void txtBxOtherText_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            int max_length = 500;
            if (txtBxOtherText.Text.Length > max_length)
            {
                txtBxOtherText.Text = txtBxOtherText.Text.Substring(0, max_length);
            }
        }
        void TapGestureRecognizer_Tapped_2(System.Object sender, System.EventArgs e)
        {
        }

        void TapGestureRecognizer_Tapped_3(System.Object sender, System.EventArgs e)
        {

        }
        void BDdlt_Clicked(System.Object sender, System.EventArgs e)
        {
            var param = nestedList;
            // Passes the whole NestedList, as the evaluation delete does.
            ws.deleteBD(param);
        }

        /// <summary>
        /// For each activity with items, writes the remark entry into every existing "Ideas of BD"
        /// answer and the other-text entry into every existing "Client Other Text" answer. It then
        /// saves all of the activity's items, whether or not they are flagged tIsItem. An activity
        /// whose list is null alerts that there is no data; an empty list is skipped without a
        /// message.
        /// </summary>
        void BDbtn_Clicked(System.Object sender, EventArgs e)
        {
            nestedList = itemList.BindingContext as NestedList;
            foreach (ListOfTbRetailActivity item in nestedList.listActivities)
            {
                if (item.listTbItems != null)
                {
                    if (item.listTbItems.Count > 0)
                    {
                        ast = new List<ListOfTbItems>();
                        lastTbl = new ListOfTbItems();
                        foreach (ListOfTbItems ln in item.listTbItems)
                        {
                                // The "Ideas of BD" and "Client Other Text" answers are set only
                                // on items that already carry them.
                                var ideaAnswer = ln.lstOtherAnswers.Where(o => o.cItemName == "Ideas of BD").FirstOrDefault();
                                if (ideaAnswer != null) ideaAnswer.tValue =(txtBxRemark.Text);
                                var otherTextAnswer = ln.lstOtherAnswers.Where(o => o.cItemName == "Client Other Text").FirstOrDefault();
                                if (otherTextAnswer != null) otherTextAnswer.tValue = (txtBxOtherText.Text);
                            ast.Add(ln);
                        }
                        // ast holds every item of a non-empty list, so the count check below
                        // always reports success.
                        ws.saveBD(syskey, ast, SurveyCode);
                        if (ast.Count > 0)
                        {
                            UserDialogs.Instance.Alert("Successfully Saved");
                        }
                        else { UserDialogs.Instance.Alert("There is no Data to Save"); }
                    }
                }
                else
                {
                    UserDialogs.Instance.Alert("There is no Data to Save");
                }
            }
        }
        /// <summary>
        /// Kept as a field but replaced with a new list for each activity in BDbtn_Clicked, so it
        /// holds only the last activity's items.
        /// </summary>
        List<ListOfTbItems> ast;
        ListOfTbItems lastTbl;

    }
}
