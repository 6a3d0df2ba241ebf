/*
 * Carries work-list filter settings; zero, None or empty fields apply no filter in
 * MainMenuQueryFilter. All filters nothing, and FirstSection keeps only section 1.
 */
using UnityEngine;

public class MainMenuQueryCondition
{
    public MetaInfo.SceneType TypeOfWork;
    public int SectionID;
    public int WorkLevel;
    public string SceneNameTemplate;

    public static readonly MainMenuQueryCondition All = new MainMenuQueryCondition();

    public static readonly MainMenuQueryCondition FirstSection = new MainMenuQueryCondition() {SectionID = 1};
}
