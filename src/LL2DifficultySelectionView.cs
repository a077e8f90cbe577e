public class LL2DifficultySelectionView : DifficultySelectionView {
}
