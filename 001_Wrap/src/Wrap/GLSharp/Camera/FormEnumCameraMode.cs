namespace GLSharp
{
    /// <summary>
    /// Explicit values 0 to 2; Pinned is 0, so an unset field means Pinned.
    /// </summary>
    public enum CameraMode
    {
        Pinned = 0, // 回転中心を俯瞰
        Free = 1,   // 自由視点
        Walk = 2    // 重力下の歩行視点
    }

      
}
