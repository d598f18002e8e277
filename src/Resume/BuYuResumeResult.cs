/*
 * Plain data classes that hold the result of parsing one résumé. One class is an envelope with
 * status, timing, source text and a photo, and BuYuResume holds scalar candidate fields plus lists
 * of detail records. No type here has methods, constructors or initializers, so every reference
 * field, including each list, stays null and every numeric field stays zero until something
 * assigns it. Each *_Eng class derives from its *_Chi counterpart and adds nothing, so both carry
 * the same fields and differ only as types, and code that takes the Chi base type accepts elements
 * of either list.
 */
using System;
using System.Collections.Generic;

namespace TelleLia.Resume
{
    /// <summary>
    /// Top-level envelope: error_code and error_msg report the outcome, while photo and data carry
    /// the payload and stay null unless assigned.
    /// </summary>
    public class BuYuResumeResult
    {
        public int error_code;
        public String error_msg;
        public String parse_time;
        public String parser_version;
        public String original_text;
        public Photo photo;
        public BuYuResume data;
        
    }
    /// <summary>
    /// Holds a file name and its content, both as strings; the class does no encoding or decoding
    /// of content.
    /// </summary>
    public class Photo
    {
        public String filename;
        public String content;
    }
    /// <summary>
    /// Flat candidate record in which most facts appear twice, in separate _from_chi_cv and
    /// _from_eng_cv (or chi_ and eng_) fields, while the lists at the end hold repeated sections
    /// such as education, work and skill entries.
    /// </summary>
    public class BuYuResume
    {
        /// <summary>
        /// Numeric codes such as this flag, cv_source, cv_type, degree, sex and marital_status are
        /// plain ints whose meanings are not defined in this class, and an unassigned one reads as
        /// 0, the same as an explicit 0.
        /// </summary>
        public int cv_or_not_flag;
        public int cv_source;
        /// <summary>
        /// Time values such as this one, birthday, graduation_time and start_work_time are kept as
        /// strings and never parsed here, so their format is whatever the producer supplied.
        /// </summary>
        public String cv_update_time;
        public String cv_id;
        public int cv_type;
        public String mobile;
        public String email;
        /// <summary>
        /// qq, height and weight use Int64 rather than int, so values above 2,147,483,647 still
        /// fit, while mobile and wechat stay strings.
        /// </summary>
        public Int64 qq;
        public String wechat;
        public int degree;
        public String name_chi;
        public String name_eng;
        public int sex;
        public int age;
        public Int64 height;
        public Int64 weight;
        public String birthday;
        public String id_card;
        public int marital_status;
        public String nationality_from_chi_cv;
        public String nationality_from_eng_cv;
        public String ethnicity_from_chi_cv;
        public String ethnicity_from_eng_cv;
        public String political_status_from_chi_cv;
        public String political_status_from_eng_cv;
        public String native_place_from_chi_cv;
        public String native_place_from_eng_cv;
        public String household_registration_from_chi_cv;
        public String household_registration_from_eng_cv;
        public String location_from_chi_cv;
        public String location_from_eng_cv;
        public String graduation_time;
        public String top_institution_from_chi_cv;
        public String top_institution_from_eng_cv;
        public int top_institution_ranking_from_chi_cv;
        public int top_institution_ranking_from_eng_cv;
        public int top_institution_ranking_cn_from_chi_cv;
        public int top_institution_ranking_cn_from_eng_cv;
        public int top_institution_tag_from_chi_cv;
        public int top_institution_tag_from_eng_cv;
        public String top_education_field_from_chi_cv;
        public String top_education_field_from_eng_cv;
        /// <summary>
        /// Years of work experience is a string, not a number, so it must be parsed before any
        /// arithmetic.
        /// </summary>
        public String yrs_of_work_exp;
        public String start_work_time;
        public String company_from_chi_cv;
        public String company_from_eng_cv;
        public String industry_from_chi_cv;
        public String industry_from_eng_cv;
        public String job_function_from_chi_cv;
        public String job_function_from_eng_cv;
        public String job_title_from_chi_cv;
        public String job_title_from_eng_cv;
        public String applied_job_title_from_chi_cv;
        public String applied_job_title_from_eng_cv;
        public String applied_company_from_chi_cv;
        public String applied_company_from_eng_cv;
        public String current_situation_from_chi_cv;
        public String current_situation_from_eng_cv;
        public String on_board_time_from_chi_cv;
        public String on_board_time_from_eng_cv;
        public String expected_location_from_chi_cv;
        public String expected_location_from_eng_cv;
        public String expected_job_nature_from_chi_cv;
        public String expected_job_nature_from_eng_cv;
        public String expected_job_function_from_chi_cv;
        public String expected_job_function_from_eng_cv;
        public String expected_job_industry_from_chi_cv;
        public String expected_job_industry_from_eng_cv;
        public String standard_job_function_from_chi_cv;
        public String standard_job_function_from_eng_cv;
        public String standard_job_industry_from_chi_cv;
        public String standard_job_industry_from_eng_cv;
        /// <summary>
        /// Salaries are separate int min and max bounds; the class keeps whatever pair it is given,
        /// e.g. min 8000 and max 12000, without checking their order or units.
        /// </summary>
        public int current_salary_min;
        public int current_salary_max;
        public int expected_salary_min;
        public int expected_salary_max;
        public String chi_university_work;
        public String eng_university_work;
        public String chi_social_work;
        public String eng_social_work;
        public String chi_training_experience;
        public String eng_training_experience;
        public String chi_award;
        public String eng_award;
        public String chi_certificates;
        public String eng_certificates;
        public String chi_hobbies;
        public String eng_hobbies;
        public String chi_personal_work;
        public String eng_personal_work;
        public String chi_language_skills;
        public String eng_language_skills;
        public String chi_computer_skills;
        public String eng_computer_skills;
        public String chi_skills;
        public String eng_skills;
        public String chi_self_evaluation;
        public String eng_self_evaluation;
        public String chi_candidate_report;
        public String eng_candidate_report;
        /// <summary>
        /// Each section has a Chi list and an Eng list; a list that was never assigned is null
        /// rather than empty, so check for null before iterating.
        /// </summary>
        public List<Education_Experience_Chi> education_experience_chi;
        public List<Education_Experience_Eng> education_experience_eng;
        public List<Work_Experience_Chi> work_experience_chi;
        public List<Work_Experience_Eng> work_experience_eng;
        public List<Intern_Experience_Chi> intern_experience_chi;
        public List<Intern_Experience_Eng> intern_experience_eng;
        public List<Project_Experience_Chi> project_experience_chi;
        public List<Project_Experience_Eng> project_experience_eng;
        public List<Training_Experience_Chi> training_experience_chi;
        public List<Training_Experience_Eng> training_experience_eng;
        public List<Chi_Skills_Detail> chi_skills_detail;
        public List<Eng_Skills_Detail> eng_skills_detail;
        public List<Chi_Current_Address_Detail> chi_current_address_detail;
        public List<Eng_Current_Address_Detail> eng_current_address_detail;
        public List<Chi_Expected_Address_Detail> chi_expected_address_detail;
        public List<Eng_Expected_Address_Detail> eng_expected_address_detail;
        public List<Chi_Standard_Job_Industry_Detail> chi_standard_job_industry_detail;
        public List<Eng_Standard_Job_Industry_Detail> eng_standard_job_industry_detail;
        public List<Chi_Standard_Job_Function_Detail> chi_standard_job_function_detail;
        public List<Eng_Standard_Job_Function_Detail> eng_standard_job_function_detail;

    }
    /// <summary>
    /// One education entry: start and end times are strings, while ranking, ranking_cn, tag and
    /// education_level are int codes.
    /// </summary>
    public class Education_Experience_Chi
    {
        public String education_experience_start_time;
        public String education_experience_end_time;
        public String institution_name;
        public int institution_ranking;
        public int institution_ranking_cn;
        public int institution_tag;
        public int education_level;
        public String education_field;
        public String education_description;
    }
    /// <summary>
    /// Has the same fields as the Chi type through inheritance and gives the English list its own
    /// element type.
    /// </summary>
    public class Education_Experience_Eng
        : Education_Experience_Chi
    {

    }
    /// <summary>
    /// One job entry: company_size_min/max and job_salary_min/max are paired int bounds, and
    /// industry and job title each come as a raw field and a _standard field.
    /// </summary>
    public class Work_Experience_Chi
    {
        public String work_experience_start_time;
        public String work_experience_end_time;
        public String company_name;
        public String company_intro;
        public int company_type;
        public String company_industry;
        public String company_industry_standard;
        public int company_size_min;
        public int company_size_max;
        public int subordinate_num;
        public String report_to;
        public String job_function;
        public String job_title;
        public String job_title_standard;
        public String job_location;
        public int job_salary_min;
        public int job_salary_max;
        public String job_description;
        public String job_result;
        public String leave_reason;
    }
    public class Work_Experience_Eng
        : Work_Experience_Chi
    {

    }
    /// <summary>
    /// Has the same fields as Work_Experience_Chi apart from the names of the two time fields, but
    /// does not derive from it, so an internship entry cannot stand in for a work entry without
    /// copying its fields.
    /// </summary>
    public class Intern_Experience_Chi
    {
        public String intern_experience_start_time;
        public String intern_experience_end_time;
        public String company_name;
        public String company_intro;
        public int company_type;
        public String company_industry;
        public String company_industry_standard;
        public int company_size_min;
        public int company_size_max;
        public int subordinate_num;
        public String report_to;
        public String job_function;
        public String job_title;
        public String job_title_standard;
        public String job_location;
        public int job_salary_min;
        public int job_salary_max;
        public String job_description;
        public String job_result;
        public String leave_reason;
    }
    public class Intern_Experience_Eng
        : Intern_Experience_Chi
    {

    }
    /// <summary>
    /// One project entry; its company_name and job_title are plain strings with no reference to the
    /// work-experience list.
    /// </summary>
    public class Project_Experience_Chi
    {
        public String project_experience_start_time;
        public String project_experience_end_time;
        public String project_name;
        public String company_name;
        public String job_title;
        public String project_description;
        public String project_duty;
        public String project_result;
    }
    public class Project_Experience_Eng
        : Project_Experience_Chi
    {

    }
    public class Training_Experience_Chi
    {
        public String training_experience_start_time;
        public String training_experience_end_time;
        public String training_name;
        public String organization_name;
        public String certificate_name;
        public String training_description;
    }
    public class Training_Experience_Eng
        : Training_Experience_Chi
    {

    }
    /// <summary>
    /// A named skill with an int level; the level scale is not defined here.
    /// </summary>
    public class Chi_Skills_Detail
    {
        public String skill_name;
        public int skill_level;
    }
    public class Eng_Skills_Detail
        : Chi_Skills_Detail
    {

    }
    /// <summary>
    /// An address held as a full address string plus country, province, city and district parts,
    /// each an independent string that may be null.
    /// </summary>
    public class Chi_Current_Address_Detail
    {

        public String address;
        public String country;
        public String province;
        public String city;
        public String district;
    }
    public class Eng_Current_Address_Detail
        : Chi_Current_Address_Detail
    {

    }
    /// <summary>
    /// Has the same fields as Chi_Current_Address_Detail but is a separate type with no shared
    /// base, so neither can be assigned to the other.
    /// </summary>
    public class Chi_Expected_Address_Detail
    {

        public String address;
        public String country;
        public String province;
        public String city;
        public String district;
    }
    public class Eng_Expected_Address_Detail
        : Chi_Expected_Address_Detail
    {

    }
    /// <summary>
    /// A standardized industry label with a float confidence_score; data holds these in lists, so
    /// one candidate can have several, in whatever order the list was filled.
    /// </summary>
    public class Chi_Standard_Job_Industry_Detail
    {

        public String standard_job_industry;
        public float confidence_score;
    }
    public class Eng_Standard_Job_Industry_Detail
        : Chi_Standard_Job_Industry_Detail
    {

    }
    /// <summary>
    /// The job-function counterpart of the industry detail: the same label-plus-score shape, but no
    /// shared base type.
    /// </summary>
    public class Chi_Standard_Job_Function_Detail
    {

        public String standard_job_function;
        public float confidence_score;
    }
    public class Eng_Standard_Job_Function_Detail
        : Chi_Standard_Job_Function_Detail
    {

    }
}
