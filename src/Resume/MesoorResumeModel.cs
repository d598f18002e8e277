/*
 * Plain data types describing a parsed resume, with MesoorResume as the root that holds one
 * basic-info object, one expectation object and lists of education, work, internship, project,
 * certificate, language and skill entries. The nested types reuse a few shared shapes: dates, date
 * ranges, numeric ranges and name-only entries. No member has an initializer or logic, so every
 * reference, list and nullable number stays null until something assigns it, and readers must
 * check each level before using it.
 */
using System;
using System.Collections.Generic;

namespace TelleLia.Resume
{
    public class MesoorDate
    {
        /// <summary>
        /// Each part is nullable on its own, so a date can carry only a year, or a year and month;
        /// iso is a separate string that nothing here keeps in step with the numeric parts.
        /// </summary>
        public int? year { get; set; }
        public int? month { get; set; }
        public int? day { get; set; }
        public string iso { get; set; }
    }

    public class MesoorDateRange
    {
        public MesoorDate start { get; set; }
        public MesoorDate end { get; set; }
        /// <summary>
        /// As a plain bool this reads false when absent; nothing here ties it to whether end is
        /// set.
        /// </summary>
        public bool until_now { get; set; }
    }

    public class MesoorSalaryRange
    {
        /// <summary>
        /// Both bounds are nullable, so a range can be open on either side.
        /// </summary>
        public int? gte { get; set; }
        public int? lte { get; set; }
    }

    /// <summary>
    /// Adds no members; company sizes reuse the two nullable bounds of the salary range so both
    /// share one shape.
    /// </summary>
    public class MesoorCompanySizeRange : MesoorSalaryRange { }

    public class MesoorLocation
    {
        public string code { get; set; }
        public string country { get; set; }
        public string province { get; set; }
        public string city { get; set; }
        public string district { get; set; }
    }

    public class MesoorDegree
    {
        public string name { get; set; }
        public int? rank { get; set; }

    }

    public class MesoorResume
    {
        public MesoorResumeBasic basic { get; set; }
        public List<MesoorResumeCertificate> certificates { get; set; }

        public List<MesoorResumeEducation> educations { get; set; }

        public MesoorResumeExpectation expectation { get; set; }

        public List<MesoorResumeProject> projects { get; set; }
        /// <summary>
        /// Internships and regular jobs use the same entry type and differ only by which list holds
        /// them.
        /// </summary>
        public List<MesoorResumeWork> interns { get; set; }
        public List<MesoorResumeWork> works { get; set; }

        public List<MesoorResumeLanguage> languages { get; set; }
        public List<MesoorResumeSkill> skills { get; set; }
    }

    public class MesoorResumeBasic
    {
        /// <summary>
        /// Unlike the other types, this one declares public fields rather than properties, so a
        /// serializer that handles only properties by default, such as System.Text.Json without
        /// IncludeFields, would not read or write them.
        /// </summary>
        public string name;
        public string avatar;
        public string address;
        public string location;
        public Nullable<int> age;
        public string ancestrl_home;
        public MesoorDate birthday;
        public string degree;
        public string chinese_id;
        public string email;
        public string ethic;
        public string gender;
        public string weight;
        public string height;
        public string phone;
        public string hukou;
        public string marital;
        public string nationality;
        public string personal_website;
        public string political;
        public string qq;
        public List<string> tags;
        public Nullable<int> work_year;
        public MesoorDate graduate_date;
        public string school;
        public string major;
        public string status;
        public string course;
        public string wechat;
        public string zipcode;
        public string self_eval;
    }

    public class MesoorResumeExpectation
    {
        public List<string> industries { get; set; }
        public List<string> positions { get; set; }
        public List<string> locations { get; set; }
        public MesoorSalaryRange salary { get; set; }
        public List<string> work_types { get; set; }
    }

    public class MesoorResumeEducation
    {
        public MesoorDateRange date_range { get; set; }
        public string school { get; set; }
        public string academy { get; set; } // department
        public string degree { get; set; }
        public List<string> majors { get; set; }
        public string location { get; set; }
        public List<string> school_tags { get; set; }
        public string gpa { get; set; } // score
    }



    public class MesoorResumeWork
    {
        public MesoorDateRange date_range { get; set; }
        public string company { get; set; }
        public string company_type { get; set; }
        public MesoorCompanySizeRange company_size { get; set; }
        public string department { get; set; }
        public string position { get; set; }
        public List<string> industries { get; set; }
        public MesoorSalaryRange salary { get; set; }
        public Nullable<int> subordinate_size { get; set; }
        public string location { get; set; }
        public string description { get; set; }
    }



    public class MesoorResumeProject
    {
        public MesoorDateRange date_range { get; set; }
        public string company { get; set; }
        public string name { get; set; }
        public string position { get; set; }
        public string location { get; set; }
        public string description { get; set; }
    }

    public class MesoorResumeCertificate
    {
        public string name { get; set; }
    }

    /// <summary>
    /// Languages and skills add nothing to the certificate type, so each entry holds only a name.
    /// </summary>
    public class MesoorResumeLanguage : MesoorResumeCertificate { }

    public class MesoorResumeSkill : MesoorResumeCertificate { }
}
