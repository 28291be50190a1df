/*
 * Holds one step of a wizard's step header: its number, text and done/last flags, plus the number
 * and arrow image paths that UpdateUI derives from the step number and IsDone whenever either
 * changes.
 */
using GalaSoft.MvvmLight;

public class WizardStepViewModel : ViewModelBase
{
    private int _stepNumberInt;
    private string _stepText;
    private string _numberImagePath;
    private string _arrowImagePath;
    private bool _isDone;
    private bool _isLast;

    /// <summary>
    /// StepNumber is set before IsDone, so images are first chosen as not done; step 1 then marks
    /// itself done. A step number of 0 equals the field's default, so the setter skips it and the
    /// image paths stay null.
    /// </summary>
    public WizardStepViewModel(int stepNumber, string stepText)
    {
        this.StepNumber = stepNumber;
        this.StepText = stepText;
        this.IsLast = true;
        if (this.StepNumber == 1)
        {
            this.IsDone = true;
        }
    }

    /// <summary>
    /// IsLast only stores and announces the flag; it has no effect on the image paths.
    /// </summary>
    public bool IsLast
    {
        get
        {
            return _isLast;
        }
        set
        {
            _isLast = value;
            RaisePropertyChanged(() => IsLast);
        }
    }

    public int StepNumber
    {
        get
        {
            return _stepNumberInt;
        }
        set
        {
            // Setting the same number again does not refresh the images.
            if (value != _stepNumberInt)
            {
                _stepNumberInt = value;
                UpdateUI();
                RaisePropertyChanged(() => StepNumber);
            }
        }
    }

    public string StepText
    {
        get
        {
            return _stepText;
        }
        set
        {
            _stepText = value;
            RaisePropertyChanged(() => StepText);
        }
    }

    public string NumberImagePath
    {
        get
        {
            return _numberImagePath;
        }
        set
        {
            _numberImagePath = value;
            RaisePropertyChanged(() => NumberImagePath);
        }
    }


    public string ArrowImagePath
    {
        get
        {
            return _arrowImagePath;
        }
        set
        {
            _arrowImagePath = value;
            RaisePropertyChanged(() => ArrowImagePath);
        }
    }

    public bool IsDone
    {
        get
        {
            return _isDone;
        }
        set
        {
            _isDone = value;
            // Refreshes the images on every assignment, even when the value is unchanged.
            UpdateUI();
            RaisePropertyChanged(() => IsDone);
        }
    }

    private void UpdateUI()
    {
        // Step 1 is always blue whatever IsDone says; numbers outside 1 to 5 leave both paths as
        // they were. Example: step 3 not done shows the gray 3 and gray arrow, and setting IsDone
        // to true switches both to blue.
        switch (StepNumber)
        {
            case 1:
                this.NumberImagePath = "pack://application:,,,/Oblania.MockUp;component/Resources/1-blue.png";
                this.ArrowImagePath = "pack://application:,,,/Oblania.MockUp;component/Resources/divideArrowBlue.png";
                break;
            case 2:
                this.NumberImagePath = (IsDone) ? "pack://application:,,,/Oblania.MockUp;component/Resources/2-blue.png" : "pack://application:,,,/Oblania.MockUp;component/Resources/2-gray.png";
                this.ArrowImagePath = (IsDone) ? "pack://application:,,,/Oblania.MockUp;component/Resources/divideArrowBlue.png" : "pack://application:,,,/Oblania.MockUp;component/Resources/divideArrowGray.png";
                break;
            case 3:
                this.NumberImagePath = (IsDone) ? "pack://application:,,,/Oblania.MockUp;component/Resources/3-blue.png" : "pack://application:,,,/Oblania.MockUp;component/Resources/3-gray.png";
                this.ArrowImagePath = (IsDone) ? "pack://application:,,,/Oblania.MockUp;component/Resources/divideArrowBlue.png" : "pack://application:,,,/Oblania.MockUp;component/Resources/divideArrowGray.png";
                break;
            case 4:
                this.NumberImagePath = (IsDone) ? "pack://application:,,,/Oblania.MockUp;component/Resources/4-blue.png" : "pack://application:,,,/Oblania.MockUp;component/Resources/4-gray.png";
                this.ArrowImagePath = (IsDone) ? "pack://application:,,,/Oblania.MockUp;component/Resources/divideArrowBlue.png" : "pack://application:,,,/Oblania.MockUp;component/Resources/divideArrowGray.png";
                break;
            case 5:
                this.NumberImagePath = (IsDone) ? "pack://application:,,,/Oblania.MockUp;component/Resources/5-blue.png" : "pack://application:,,,/Oblania.MockUp;component/Resources/5-gray.png";
                this.ArrowImagePath = (IsDone) ? "pack://application:,,,/Oblania.MockUp;component/Resources/divideArrowBlue.png" : "pack://application:,,,/Oblania.MockUp;component/Resources/divideArrowGray.png";
                break;
        }
    }
}
