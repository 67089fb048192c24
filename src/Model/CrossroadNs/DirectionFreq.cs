/*
 * Holds three integer weights for left, forward and right turns and draws a random turn in
 * proportion to them from the shared generator. Each weight setter also announces Sum, because Sum
 * is computed from the weights and has no setter of its own.
 */
using Road3App.Model.RoadNs;
using System;

namespace Road3App.Model.CrossroadNs
{
    /// <summary>
    /// Коэф направлений смены фаз светофора
    /// </summary>
    public class DirectionFreq : BaseObj
    {
        private int _Left;
        /// <summary>
        /// Влево
        /// </summary>
        public int Left
        {
            get { return _Left; }
            set { 
                _Left = value; 
                RaisePropertyChanged("Left");
                RaisePropertyChanged("Sum");
            }
        }

        private int _Forward;
        /// <summary>
        /// Вперед
        /// </summary>
        public int Forward
        {
            get { return _Forward; }
            set { 
                _Forward = value; 
                RaisePropertyChanged("Forward");
                RaisePropertyChanged("Sum");
            }
        }

        private int _Right;
        /// <summary>
        /// Впрван
        /// </summary>
        public int Right
        {
            get { return _Right; }
            set { 
                _Right = value; 
                RaisePropertyChanged("Right");
                RaisePropertyChanged("Sum");
            }
        }

        /// <summary>
        /// Сумма коэффициентов
        /// </summary>
        public int Sum
        {
            get { return Left + Forward + Right; }
        }

        /// <summary>
        /// Выбрать случайное направление по коэффициентам
        /// </summary>
        /// <returns>Направление движения</returns>
        public DirectionTypes GetDirection()
        {
            // Draws from 0 to Sum−1 and splits that range in the order forward, right, left. With
            // the default 100/100/100, draws 0–99 give Forward, 100–199 give Right and 200–299
            // give Left, so each has a one-in-three chance.
            int dir = GlobalRandom.Random.Next(Sum);
            // With every weight at zero, Next(0) yields 0, none of the three ranges holds it, and
            // the final else returns Forward.
            if (dir < Forward)
                return DirectionTypes.Forward;

            else if (dir >= Forward && dir < Forward + Right)
                return DirectionTypes.Right;

            else if (dir >= Forward + Right && dir < Sum)
                return DirectionTypes.Left;

            else
                return DirectionTypes.Forward;
        }

        /// <summary>
        /// Arguments come in the order forward, right, left, which is not the order in which the
        /// properties are declared.
        /// </summary>
        public DirectionFreq(int forward, int right, int left)
        {
            Forward = forward;
            Right = right;
            Left = left;
        }

        /// <summary>
        /// Создает экземпляр класса
        /// </summary>
        public DirectionFreq() : this(100, 100, 100)
        {
        }
    }
}
