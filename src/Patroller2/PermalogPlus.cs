using System;
using System.Collections.Generic;

namespace Patroller2
{
    /*
     * Permalog Leak Detection Loggers
     * Section 3.39, pp 77 From Scope Users Guide.
     * A Permalog is a leak detection logger
     *  which has a unique 6 digit serial number. 
     */
    [Serializable()]
    abstract class Permalog : IComparable
    {
        // the six digit logger serial number; used as an ID 
        private int _serialNumber;
        // signifies whether the device has been sent into the field 
        private bool _deployed;

        /// <summary>
        /// Leaves the serial number at 0.
        /// </summary>
        public Permalog() 
        {
        }

        /*
         * initial constructor associates the serial number with the instance 
         */
        public Permalog(int serial) 
        {
            SerialNumber = serial;
        }

        public int SerialNumber 
        {
            get
            {
                return _serialNumber;
            }

            set 
            {
                _serialNumber = value;
            }
        }

        public bool Deployed 
        {
            get 
            {
                return _deployed;
            }

            set 
            {
                _deployed = value;
            }
        }

        /**
         * implements the IComparable interface for sorting objects of this type w/ respect to serial num
         * @param obj - the logger we want to compare against.
         * $return       - the value returned will be zero, -1, or +1 based on <,>,or == relationships of serial nums
         */
        int IComparable.CompareTo(Object obj)
        {
            // A null obj throws NullReferenceException, and any other type throws
            // InvalidCastException.
            Permalog templog =  (Permalog)obj;
            if ( _serialNumber > templog._serialNumber)
                return 1;
            else if (_serialNumber < templog._serialNumber)
                return -1;
            else 
                return 0;
        }

        /*
         * Override ToString() to suite this class type.  Instead of dumping class metadata, we will
         * only return the serial number
         */
        public override string ToString()
        { 
            return this._serialNumber.ToString();
        }
    }

    /*
     * This class will keep track of the histogram binary data for Permalogs.
     * We need a way to associate the binary array with info on which btn the histogram was downloaded from
     * as well as timestamps, section, etc. 
     */
    [Serializable()]
    class PermalogHistogram
    {
        //time associated with this histogram
        private DateTime _time;

        //data as a collection of ints
        private List<int> _data;

        //which button does is data from (normal or aqualog)
        private HistogramType _type;

        //number identifies which histogram this is (1-x) 
        private int _number;

        //the section of the histogram (0-7)
        private int _section;

        //constructor
        public PermalogHistogram(HistogramType type)
        {
            // Data stays null until SetData. Number and Section stay 0 until set.
            _type = type;
        }

        //get methods
        public HistogramType Type
        {
            get { return _type; }
        }

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public int Section
        {
            get { return _section; }
            set { _section = value; }
        }

        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }

        //assign data to the histogram
        public void SetData(List<int> data)
        {
            // The list is kept, not copied, so later changes by the caller show in this histogram.
            _data = data;
        }

        //return the histogram data
        public List<int> GetData()
        {
            return _data;
        }
    }

    //The big PLUS

    [Serializable()]
    class PermalogPlus : Permalog
    {
        //the number of histograms we should expect for each type of button
        //(usually 8 if the permalog is functioning correctly) 
        private int _numAqualogHistograms;
        private int _numNormalHistograms;

        //the number of histograms downloaded thus far for each b/t type 
        private int _numAqDownloaded;
        private int _numNormDownloaded;

        //a debug report on the comm status 
        private string _currentStatus;

        //the level (maxbin) of the permalog as computed from the cdfs 
        private int _level;

        // the spread(range) of the permalog as computed from the cdfs 
        private int _spread;

        //percent of samples in the max bin
        private float _samplesPercent;

        //percent of histograms in which the max bin is also the leak bin
        //(the histogram is considered a peak histogram)
        private float _peak;

        //the total number of samples taken over all the histograms 
        private int _totalSamples;

        //the number of hits in the max bin
        private int _highSamples;

        //list of all the data from the training boxes
        private List<PermalogHistogram> _histogramAqData;
        private List<PermalogHistogram> _histogramNormData;

        //the totals at each bin(used for get the total cdf)
        private int[] _binTotals;

        public enum comms : int
        {
            EMPTY = 0,
            TIME_OUT = 1,
            NOT_SENT = 2,
            NO_LISTEN = 3
        }

        //status of the last communication session
        public enum status : int
        {
            EMPTY = 0,
            QUEUED = 1,
            SUCCEED = 2,
            FAIL = 3
        }

        /// <summary>
        /// The histogram lists stay null here. On an object made this way, AddHistogram and
        /// DeleteHistograms throw NullReferenceException and CalculateLevelAndSpread fails.
        /// </summary>
        public PermalogPlus()
        {
        }

        public PermalogPlus(int serial)
            : base(serial)
        {
            _numAqualogHistograms = 0;
            _numNormalHistograms = 0;

            //the number of histograms downloaded thus far for each b/t type 
            _numAqDownloaded = 0;
            _numNormDownloaded = 0;

            //a debug report on the comm status 
            _currentStatus = "";

            //the level (maxbin) of the permalog as computed from the cdfs 
            _level = 0;

            // the spread(range) of the permalog as computed from the cdfs 
            _spread = 0;

            //percent of samples in the max bin
            _samplesPercent = 0;

            //percent of histograms in which the max bin is also the leak bin
            //(the histogram is considered a peak histogram)
            _peak = 0;

            //the total number of samples taken over all the histograms 
            _totalSamples = 0;

            //the number of hits in the max bin
            _highSamples = 0;

            _isSaved = false;

            _histogramAqData = new List<PermalogHistogram>();
            _histogramNormData = new List<PermalogHistogram>();
        }

        private bool _isSaved;
        public bool IsSaved
        {
            get { return _isSaved; }
            set { _isSaved = value; }
        }

        private int _repliesExpected;
        public int repliesExpected
        {
            get { return _repliesExpected; }
            set { _repliesExpected = value; }
        }

        private int _repliesReturned;
        public int repliesReturned
        {
            get { return _repliesReturned; }
            set { _repliesReturned = value; }
        }

        private bool _checked;
        public bool isChecked
        {
            get { return _checked; }
            set { _checked = value; }
        }

        private status _permalogStatus;
        public status permalogStatus
        {
            get { return _permalogStatus; }
            set { _permalogStatus = value; }
        }

        private comms _permalogComms;
        public comms permalogComms
        {
            get { return _permalogComms; }
            set { _permalogComms = value; }
        }
          

        public int NumberOfAqualogHistograms
        {
            get
            {
                return _numAqualogHistograms;
            }

            set
            {
                _numAqualogHistograms = value;
            }
        }

        public int NumberOfNormalHistograms
        {
            get
            {
                return _numNormalHistograms;
            }

            set
            {
                _numNormalHistograms = value;
            }
        }

        public int AqHistogramCount
        {
            get
            {
                return _numAqDownloaded;
            }

            set
            {
                _numAqDownloaded = value;
            }
        }

        public int NormHistogramCount
        {
            get
            {
                return _numNormDownloaded;
            }

            set
            {
                _numNormDownloaded = value;
            }
        }

        public string CurrentStatus
        {
            get
            {
                return _currentStatus;
            }

            set
            {
                _currentStatus = value;
            }
        }

        public int Level
        {
            get
            {
                return _level;
            }

            set
            {
                _level = value;
            }
        }

        public int Spread
        {
            get
            {
                return _spread;
            }

            set
            {
                _spread = value;
            }
        }

        public float Peak
        {
            get
            {
                return _peak;
            }

            set
            {
                _peak = value;
            }
        }

        public float SamplesP
        {
            get
            {
                return _samplesPercent;
            }

            set
            {
                _samplesPercent = value;
            }
        }

        public int TotalSamples
        {
            get
            {
                return _totalSamples;
            }

            set
            {
                _totalSamples = value;
            }
        }

        public int HighSamples
        {
            get
            {
                return _highSamples;
            }

            set
            {
                _highSamples = value;
            }
        }

        public int[] TotalsArray
        {
            get
            {
                return _binTotals;
            }

            set
            {
                // The array is reallocated only when too short, and a longer one keeps its
                // trailing entries from before. Example: an array of 10 set from 8 values keeps
                // its old entries 8 and 9. A null value throws NullReferenceException.
                if (_binTotals == null || _binTotals.Length < value.Length)
                    _binTotals = new int[value.Length];
                Array.Copy(value, _binTotals, value.Length);
            }
        }

        //for communication with the box, each histogram pulled down must be associated with the particular
        //box.  The permalog object will only contain data CDFs and counts so we can calc other measurements
        //and display progress.  In the saved log, only the spread, level, peak and sample number of each
        //log will be kept. 
        public void AddHistogram(PermalogHistogram histogram)
        {
            // Each add counts toward AqHistogramCount or NormHistogramCount, and a histogram added
            // twice is counted twice. A null histogram ends in a NullReferenceException carrying
            // only the original message.
            try
            {
                if (histogram.Type == HistogramType.Aqualog)
                {
                    _histogramAqData.Add(histogram);
                    _numAqDownloaded++;
                }
                else
                {
                    _histogramNormData.Add(histogram);
                    _numNormDownloaded++;
                }
            }
            catch (NullReferenceException n)
            {
                throw new NullReferenceException(n.Message);
            }
        }

        //get the specified set of histograms
        public List<PermalogHistogram> GetHistograms(HistogramType type)
        {
            // The live list is returned, so changes by the caller alter this logger's data.
            if (type == HistogramType.Aqualog)
                return _histogramAqData;
            else
                return _histogramNormData;
        }

        public void SaveHistograms()
        {

        }

        //delete all histogram data
        public void DeleteHistograms()
        {
            // Only the lists are emptied; AqHistogramCount and NormHistogramCount keep their
            // values.
            _histogramAqData.Clear();
            _histogramNormData.Clear();
        }

        //calculate the level and spread of the data
        public void CalculateLevelAndSpread(HistogramType type)
        {
            int i = 0;
            int j = 0;

            //open the data
            List<PermalogHistogram> data;
            if (type == HistogramType.Aqualog)
            {
                // A copy of the list, so the calculation works on the histograms present at its
                // start.
                data = new List<PermalogHistogram>(_histogramAqData);
            }
            else
            {
                data = new List<PermalogHistogram>(_histogramNormData);
            }

            //set defaults for level and spread 
            int min5 = -1;
            int max5 = -1;
            int min10 = -1;

            int min90 = -1;
            int max90 = -1;
            int max99 = -1;

            int max = -1;

            try
            {
                int numBins;

                //check if we have data
                if (data.Count > 0)
                {
                    //assume all histos have equal number of bins 
                    numBins = data[0].GetData().Count;

                    //create the data set that gives sum for each bin
                    _binTotals = new int[numBins];
                    List<int> tempData = new List<int>(numBins);

                    //copy the data from the first list
                    data[0].GetData().CopyTo(_binTotals);

                    //put the sums of the bin counts into the _binTotals array
                    for (int bin = 0; bin < numBins; bin++)
                    {
                        // Histogram 0 is already in _binTotals, so summing starts at 1. A
                        // histogram with fewer bins than the first throws
                        // ArgumentOutOfRangeException from the list indexer, which the catches
                        // below do not take.
                        i = 1;

                        //go through all histograms
                        for (; i < data.Count; i++)
                        {
                            tempData = data[i].GetData();
                            _binTotals[bin] += tempData[bin];
                        }
                    }

                    //check bin totals 
                    //totalize the samples at the totals
                    int maxVal = 0;
                    int tempIndex = 0;

                    // The first strictly highest total wins, so ties go to the lower bin. Example:
                    // totals {0, 5, 9, 9} give level 2, 23 samples and 9 high samples, and
                    // SamplesP of about 39.1. If every total is 0, level stays -1.
                    foreach (int val in _binTotals)
                    {
                        j += val;
                        if (val > maxVal)
                        {
                            maxVal = val;
                            max = tempIndex;
                        }

                        tempIndex++;
                    }

                    _level = max;
                    _totalSamples = j;
                    _highSamples = maxVal;

                    //calculate bounds
                    double num = j;
                    // The bounds are 1%, 5%, 10%, 90%, 95% and 99% of the total, truncated: 1000
                    // samples give 10, 50, 100, 900, 950 and 990. Spread counts the bins from the
                    // 1% bin to the 99% bin inclusive. With those at bins 3 and 12 it is 10; with
                    // no samples both are bin 0 and the spread is 1.
                    int five_bound = (int)(.01 * (num));
                    int ten_bound = (int)(.05 * (num));
                    int twenty_five_bound = (int)(.1 * (num));

                    int seventy_five_bound = (int)(.9 * (num));
                    int ninety_bound = (int)(.95 * (num));
                    int ninety_five_bound = (int)(.99 * (num));

                    //loop through and check where the bounds are
                    int counter = 0;
                    int index = 0;

                    foreach (int val in _binTotals)
                    {
                        counter += val;
                        // Each bound, -1 until reached, records the first bin where the running
                        // count reaches it. A bound truncated to 0 is met at bin 0 even if that
                        // bin is empty; below 100 samples the 1% bound is 0.
                        if (counter >= five_bound && min5 == -1)
                        {
                            min5 = index;
                        } 
                        if (counter >= ten_bound && max5 == -1)
                        {
                            max5 = index;
                        }
                        if (counter >= twenty_five_bound && min10 == -1)
                        {
                            min10 = index;
                        }
                        if (counter >= seventy_five_bound && min90 == -1)
                        {
                            min90 = index;
                        }
                        if (counter >= ninety_bound && max90 == -1)
                        {
                            max90 = index;
                        }
                        if (counter >= ninety_five_bound && max99 == -1)
                        {
                            max99 = index;
                        }
                        index++;
                    }

                    //calculate spread
                    _spread = (max99 - min5 + 1);

                    //calculate percent bins number of leaks bin
                    if (_totalSamples > 0)
                        _samplesPercent = (float)(((float)_highSamples * 100) / _totalSamples);
                    else
                        _samplesPercent = 0;

                    // In this second pass, each histogram's own highest bin (first on ties) is
                    // compared with the level. Peak is the percentage of histograms where they
                    // match: 6 matches out of 8 give 75.
                    maxVal = 0;
                    int totalMax = 0;
                    int leakBinNum = 0;

                    //reset index
                    index = 0;

                    //get an array
                    int[] div = new int[data[0].GetData().Count];

                    for (i = 0; i < data.Count; i++)
                    {
                        // A histogram with more bins than the first throws ArgumentException here.
                        data[i].GetData().CopyTo(div);

                        foreach (int val in div)
                        {
                            if (val > maxVal)
                            {
                                maxVal = val;
                                leakBinNum = index;
                            }

                            index++;
                        }

                        // An all-zero histogram leaves leakBinNum at 0, so it counts as a match
                        // when the level is 0.
                        if (leakBinNum == max)
                        {
                            totalMax++;
                        }

                        div.Initialize();
                        // These must start fresh for each histogram, or one histogram's peak would
                        // carry into the next.
                        maxVal = 0;
                        index = 0;
                        leakBinNum = 0;
                    }

                    //calculate percent of histograms where set leak bin is also leak bin
                    if (data.Count > 0)
                    {
                        _peak = (float)(((float)totalMax * 100) / data.Count);
                    }
                    else
                    {
                        _peak = 0;
                    }
                }
                else
                {
                    // With no histograms, TotalSamples, HighSamples and TotalsArray keep the
                    // values of an earlier calculation.
                    _level = 0;
                    _spread = 0;
                    _samplesPercent = 0;
                    _peak = 0;
                }
            }
            catch (IndexOutOfRangeException e)
            {
                // Rethrown as a new exception of the same type carrying only the message, so the
                // original stack trace is lost.
                throw new IndexOutOfRangeException(e.Message);
            }
            catch (DivideByZeroException e)
            {
                throw new DivideByZeroException(e.Message);
            }
        }
    }
}
