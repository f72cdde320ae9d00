namespace InterLayer.Common.CommonSimpleNodes
{
    public interface IArangeable<T>
    {
        /// <summary>
        /// Upon call the parameter is moved to a certain position
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="possition"></param>
        void Move(T parameter, int possition = -1);

        /// <summary>
        /// When called, the parameter is moved one space up the list.
        /// If its the first in the list its placed last.
        /// </summary>
        /// <param name="node"></param>
        void MoveUp(T node);

        /// <summary>
        /// When called, the parameter is moved one space down the list.
        /// If its the last in the list its placed first.
        /// </summary>
        /// <param name="node"></param>
        void MoveDown(T node);
    }
}
