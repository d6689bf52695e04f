namespace migrate_common.TableInformation
{
    /// <summary>
    /// 用来标记表状态
    /// </summary>
    public enum StatusValue { FILL_FULLTEXT, HAS_FINAL_PUBLISHED }
}
